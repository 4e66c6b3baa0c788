/*
 * Batch request carrying several single-order sync updates, answered with order DTOs.
 */
using System.Collections.Generic;
using MediatR;

namespace GALREVAN.OrderService.Domain;

public class OrdersUpdateIsSyncCommand : BaseOrderCommand, IRequest<IEnumerable<OrderDto>>
{
    public IEnumerable<OrderUpdateIsSyncCommand>? Orders { get; set; }
}
