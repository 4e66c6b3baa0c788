/*
 * Holds one payment of an order form: its ids, method, submitter, customer, amount, transaction
 * and invoice codes, and payment status.
 */
using GALREVAN.Framework.Entities.Enums;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.OrderService.Entities.Enums;
using GALREVAN.OrderService.Entities.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GALREVAN.OrderService.Domain
{
    /// <summary>
    /// Phân quyền dữ liệu: Customer là người share dữ liệu (DataRoleConstants.Customer.Id)
    /// </summary>
    public class OrderPaymentDto : IPayment
    {
        /// <summary>
        /// These Guid ids read as Guid.Empty when they are not set.
        /// </summary>
        public Guid OrderId { get; set; }
        public Guid OrderFormId { get; set; }
        public Guid PaymentId { get; set; }

        public string Description { get; set; }
        public string PaymentDescriptionStatus { get; set; }
        public string BillingAddressId { get; set; }

        /// <summary>
        /// Payment status uses PaymentStatusEnum, not the order status enum used on the form.
        /// </summary>
        public PaymentStatusEnum StatusEnumObj { get; set; }

        /// <summary>
        /// The transaction type is held twice, as TransactionTypeEnum here and as free text in
        /// TransactionType below. Nothing in this class keeps the two in step.
        /// </summary>
        public TransactionTypeEnum TransactionTypeObj { get; set; }

        public Guid PaymentMethodId { get; set; }
        [MaxLength(200)]
        public string PaymentMethodName { get; set; }

        /// <summary>
        /// SubmittedTime is a non-nullable DateTime, so an unset time reads as DateTime.MinValue.
        /// </summary>
        public DateTime SubmittedTime { get; set; }
        public string SubmittedUserId { get; set; }

        [StringLength(100)]
        public string CustomerId { get; set; }

        [StringLength(200)]
        public string CustomerName { get; set; }

        /// <summary>
        /// số tiền cần thanh toán
        /// </summary>
        public decimal Amount { get; set; }

        [MaxLength(64)]
        public string ValidationCode { get; set; }

        [MaxLength(255)]
        public string AuthorizationCode { get; set; }

        [MaxLength(255)]
        public string TransactionType { get; set; }

        [MaxLength(255)]
        public string TransactionId { get; set; }

        [MaxLength(255)]
        public string ProviderTransactionId { get; set; }

        [MaxLength(512)]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// PaymentType is a plain int, separate from the enums above.
        /// </summary>
        public int PaymentType { get; set; }

        public string MetaContentType { get; set; }
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public bool? IsSync { get; set; }
        /// <summary>
        /// The class has no base entity, so it declares ApplicationId itself.
        /// </summary>
        public Guid ApplicationId { get; set; }
    }
}
