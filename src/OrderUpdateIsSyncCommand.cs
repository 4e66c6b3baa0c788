/*
 * Request that sets the sync flag of one order, found by Id.
 */
using System;
using MediatR;

namespace GALREVAN.OrderService.Domain;

public class OrderUpdateIsSyncCommand : BaseOrderCommand, IRequest<OrderDto>
{
    public Guid Id { get; set; }
    public bool? IsSync { get; set; }
}
