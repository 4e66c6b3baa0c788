/*
 * Request data for saving one payment on an order form, answered with an OrderPaymentDto; the
 * handler turns it into an OrderPayment through IOrderDtoMapper and saves it as a one-element
 * batch.
 */
using System.ComponentModel.DataAnnotations;
using MediatR;
using GALREVAN.OrderService.Entities.Enums;

namespace GALREVAN.OrderService.Domain;

public class OrderPaymentSaveCommand : BaseOrderCommand, IRequest<OrderPaymentDto>
{
    /// <summary>
    /// The handler addresses the save with the OrderId and OrderFormId read from the mapped
    /// payment, so these values count only as far as the mapper copies them.
    /// </summary>
    public Guid OrderId { get; set; }

    public Guid OrderFormId { get; set; }

    public Guid PaymentId { get; set; }

    public string? Description { get; set; }

    public Guid BillingAddressId { get; set; }

    public DateTime SubmittedTime { get; set; }

    public PaymentStatusEnum StatusEnumObj { get; set; }

    public TransactionTypeEnum TransactionTypeObj { get; set; }

    public Guid PaymentMethodId { get; set; }

    /// <summary>
    /// MaxLength and StringLength here and below only declare limits; Handle does not check them.
    /// </summary>
    [MaxLength(200)]
    public string? PaymentMethodName { get; set; } = null!;

    [StringLength(100)]
    public string? CustomerId { get; set; }

    [StringLength(200)]
    public string? CustomerName { get; set; }

    /// <summary>
    /// The amount of this payment currency
    /// </summary>
    public decimal Amount { get; set; }

    [MaxLength(64)]
    public string? ValidationCode { get; set; }

    [MaxLength(255)]
    public string? AuthorizationCode { get; set; }

    [MaxLength(255)]
    public string? TransactionType { get; set; }

    [MaxLength(255)]
    public string? TransactionId { get; set; }

    [MaxLength(255)]
    public string? ProviderTransactionId { get; set; }

    [MaxLength(512)]
    public string? InvoiceNumber { get; set; }

    public int PaymentType { get; set; }

    /// <summary>
    /// Metadata da Ordem.
    /// </summary>
    public string? MetaContentType { get; set; }

    /// <summary>
    /// Metadata da Ordem.
    /// </summary>
    public List<Framework.Entities.Metadata.MetadataValue>? MetadataContentObjs { get; set; }
}
