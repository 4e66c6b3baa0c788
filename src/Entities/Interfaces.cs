/*
 * Declares the interface views of the order graph that the business classes and DTOs share, plus
 * two extensions over them. Collection members are get-only and interface-typed, so code holding
 * only an interface can walk and edit children but cannot replace their lists. UpdateSyncAllDetail
 * walks the same graph the services save. GetTransactionControlId ties a payment to its
 * transaction-control record through the repository's id prefix.
 */
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Enums;
using GALREVAN.Framework.Entities.Interfaces;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.OrderService.Business.Payment;
using GALREVAN.OrderService.Entities.Enums;

namespace GALREVAN.OrderService.Entities.Interfaces
{
    /// <summary>
    /// An order group with the members of OrderDto; the business OrderGroup and the DTOs implement it.
    /// </summary>
    public interface IOrderGroup : IBaseEntity, IMetadataContentObjs
    {
        Guid Id { get; set; }
        string Type { get; set; }
        string OrderNumber { get; set; }
        string Name { get; set; }
        string DisplayName { get; set; }
        string BillingCurrency { get; set; }
        decimal? OrderFormsTotal { get; set; }
        DateTime? CustomTermEndDate { get; set; }
        DateTime? LastPaymentDate { get; set; }
        DateTime? OrderDate { get; set; }
        string CustomerId { get; set; }
        string CustomerName { get; set; }
        string Description { get; set; }
        string CreatedChannel { get; set; }
        string AddressId { get; set; }
        string SupplierAddressId { get; set; }
        string CustomerAddressId { get; set; }
        /// <summary>
        /// Of the code here, only OrderCalculator changes this, and it only ever sets Completed.
        /// </summary>
        OrderStatusEnum StatusEnumObj { get; set; }
        List<MetadataValue> MetadataObjs { get; set; }
        List<LabelsObj> LabelsObjs { get; set; }
        string WorkflowState { get; set; }
        string TrackingNumber { get; set; }
        IOrderAddress BillingAddress { get; }
        IOrderAddress SupplierAddress { get; }
        IOrderAddress CustomerAddress { get; }
        IEnumerable<IOrderAddress> Addresses { get; }
        /// <summary>
        /// OrderGroup returns its own form objects here, so a change to a form made through this
        /// view changes the order itself.
        /// </summary>
        IEnumerable<IOrderForm> OrderForms { get; }
        bool? IsSync { get; set; }
    }

    /// <summary>
    /// A form of an order group with the members of OrderFormDto.
    /// </summary>
    public interface IOrderForm : IBaseEntity, IMetadataContentObjs
    {
        Guid OrderId { get; set; }
        Guid OrderFormId { get; set; }
        string Type { get; set; }
        string Name { get; set; }
        string BillingAddressId { get; set; }
        string OrderNumber { get; set; }
        decimal DiscountAmount { get; set; }
        decimal SubTotal { get; set; }
        decimal ShippingTotal { get; set; }
        decimal HandlingTotal { get; set; }
        decimal TaxTotal { get; set; }
        decimal Total { get; set; }
        /// <summary>
        /// OrderCalculator overwrites both totals from the form's payments.
        /// </summary>
        decimal AuthorizedPaymentTotal { get; set; }
        decimal CapturedPaymentTotal { get; set; }
        OrderStatusEnum StatusEnumObj { get; set; }
        List<MetadataValue> MetadataObjs { get; set; }
        bool? IsSync { get; set; }
        IEnumerable<ILineItem> LineItems { get; }
        IEnumerable<IPayment> Payments { get; }
    }

    /// <summary>
    /// A line item of an order form with the members of OrderLineItemDto.
    /// </summary>
    public interface ILineItem : IBaseEntity, IMetadataContentObjs
    {
        Guid OrderId { get; set; }
        Guid OrderFormId { get; set; }
        string CustomerId { get; set; }
        string CustomerName { get; set; }
        /// <summary>
        /// The cart handler finds line items by this id when changing a quantity or removing items.
        /// </summary>
        Guid LineItemId { get; set; }
        string Description { get; set; }
        string ItemId { get; set; }
        string ItemName { get; set; }
        string ItemDescription { get; set; }
        string Unit { get; set; }
        /// <summary>
        /// The cart quantity command sets this directly. Because it is a double, fractional
        /// quantities are kept.
        /// </summary>
        double Quantity { get; set; }
        double PlacedPrice { get; set; }
        double ListPrice { get; set; }
        double LineItemDiscountAmount { get; set; }
        double OrderLevelDiscountAmount { get; set; }
        double ExtendPrice { get; set; }
        double SaleTax { get; set; }
        OrderStatusEnum OrderStatusObj { get; set; }
        StatusEnum StatusEnumObj { get; set; }
        bool? IsSync { get; set; }
    }

    /// <summary>
    /// A payment of an order form with the members of OrderPaymentDto.
    /// </summary>
    public interface IPayment : IApplicationEntity, IMetadataContentObjs
    {
        Guid OrderId { get; set; }
        Guid OrderFormId { get; set; }
        Guid PaymentId { get; set; }
        string Description { get; set; }
        string PaymentDescriptionStatus { get; set; }
        string BillingAddressId { get; set; }
        /// <summary>
        /// Authorized, Captured and Completed decide which form total the payment's Amount is added
        /// to, and Pending joins neither.
        /// </summary>
        PaymentStatusEnum StatusEnumObj { get; set; }
        TransactionTypeEnum TransactionTypeObj { get; set; }
        Guid PaymentMethodId { get; set; }
        string PaymentMethodName { get; set; }
        DateTime SubmittedTime { get; set; }
        string SubmittedUserId { get; set; }
        string CustomerId { get; set; }
        string CustomerName { get; set; }
        /// <summary>
        /// OrderCalculator sums this decimal into the form's payment totals.
        /// </summary>
        decimal Amount { get; set; }
        string ValidationCode { get; set; }
        string AuthorizationCode { get; set; }
        string TransactionType { get; set; }
        string TransactionId { get; set; }
        string ProviderTransactionId { get; set; }
        string InvoiceNumber { get; set; }
        int PaymentType { get; set; }
        bool? IsSync { get; set; }
    }

    /// <summary>
    /// An address of an order group with the members of OrderAddressDto.
    /// </summary>
    public interface IOrderAddress : IBaseEntity, IMetadataContentObjs
    {
        Guid OrderId { get; set; }
        Guid OrderAddressId { get; set; }
        string Name { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string Line1 { get; set; }
        string Line2 { get; set; }
        string DaytimePhoneNumber { get; set; }
        string EveningPhoneNumber { get; set; }
        string Email { get; set; }
        string FaxNumber { get; set; }
        string Organization { get; set; }
        string TaxNo { get; set; }
        Guid? CountryId { get; set; }
        string CountryCode { get; set; }
        string CountryName { get; set; }
        Guid? StateId { get; set; }
        string Province { get; set; }
        string ProvinceName { get; set; }
        string District { get; set; }
        string DistrictName { get; set; }
        string Ward { get; set; }
        string WardName { get; set; }
        string Street { get; set; }
        bool? IsSync { get; set; }
    }

    public static class OrderExtensions
    {
        /// <summary>
        /// Sets IsSync on every form, line item, payment and address of the order.
        /// </summary>
        public static void UpdateSyncAllDetail(this IOrderGroup order, bool? isSync)
        {
            // The order's own IsSync is left unchanged, and null collections are skipped. For
            // OrderGroup the views return the real children, so the flags land on them.
            foreach (var address in order.Addresses ?? [])
                address.IsSync = isSync;

            foreach (var form in order.OrderForms ?? [])
            {
                form.IsSync = isSync;
                foreach (var lineItem in form.LineItems ?? [])
                    lineItem.IsSync = isSync;
                foreach (var payment in form.Payments ?? [])
                    payment.IsSync = isSync;
            }
        }

        /// <summary>
        /// The id of the transaction-control record of this payment's transaction.
        /// </summary>
        public static Guid GetTransactionControlId(this IPayment payment)
        {
            // A null TransactionId concatenates as an empty string, so every such payment yields
            // the id for the prefix alone.
            return GuidUtils.GenerateGuidFromString(IPaymentTransactionControlRepository.PrefixGenerateId + payment.TransactionId);
        }
    }
}
