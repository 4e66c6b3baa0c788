/*
 * Batch request holding several payment status updates, answered with a collection of payment
 * DTOs.
 */
using System.Collections.Generic;
using MediatR;

namespace GALREVAN.OrderService.Domain;

public class OrderPaymentsSaveStatusCommand : BaseOrderCommand, IRequest<IEnumerable<OrderPaymentDto>>
{
    public IEnumerable<OrderPaymentSaveStatusCommand>? Payments { get; set; }
}
