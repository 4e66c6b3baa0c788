using System;
using MediatR;
using GALREVAN.OrderService.Entities.Enums;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// TransactionControlPeriodId and TransactionId are only used when both are set and the status is
/// Captured.
/// </summary>
public class OrderPaymentSaveStatusCommand : BaseOrderCommand, IRequest<OrderPaymentDto>
{
    public Guid? TransactionControlPeriodId { get; set; }
                
    public string? TransactionId { get; set; }
        
    /// <summary>
    /// The payment guid id
    /// </summary>
    public Guid PaymentId { get; set; }

    /// <summary>
    /// indicates the current lifecycle state of the payment
    /// </summary>
    public PaymentStatusEnum StatusEnumObj { get; set; }

    public string? TypeTransactionControl { get; set; }
}
