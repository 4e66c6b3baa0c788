/*
 * Defines the concrete order graph that the business services store and edit. An order group holds
 * addresses and forms, and each form holds line items and payments, all as mutable lists. Each
 * class also implements its Entities interface, which exposes the same objects through read-only,
 * interface-typed views. Children carry their order and form ids as plain Guids, filled in by
 * OrderService on a detail save. The in-memory store copies these classes through
 * System.Text.Json, so only their public properties survive a save.
 */
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Enums;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.OrderService.Entities.Enums;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Business
{
    /// <summary>
    /// ApplicationId, which the services set and filter by, is inherited from BaseEntity.
    /// </summary>
    public class OrderGroup : BaseEntity, IOrderGroup
    {
        public Guid Id { get; set; }
        public string Type { get; set; }
        public string OrderNumber { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string BillingCurrency { get; set; }
        public decimal? OrderFormsTotal { get; set; }
        public DateTime? CustomTermEndDate { get; set; }
        public DateTime? LastPaymentDate { get; set; }
        public DateTime? OrderDate { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string Description { get; set; }
        public string CreatedChannel { get; set; }
        public string AddressId { get; set; }
        public string SupplierAddressId { get; set; }
        public string CustomerAddressId { get; set; }
        /// <summary>
        /// OrderCalculator sets this to Completed when captured payments cover the forms' totals.
        /// Its default is New, the enum's first member.
        /// </summary>
        public OrderStatusEnum StatusEnumObj { get; set; }
        public List<MetadataValue> MetadataObjs { get; set; }
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public string MetaContentType { get; set; }
        public List<LabelsObj> LabelsObjs { get; set; }
        public string WorkflowState { get; set; }
        public string TrackingNumber { get; set; }
        public OrderAddress BillingAddress { get; set; }
        public OrderAddress SupplierAddress { get; set; }
        public OrderAddress CustomerAddress { get; set; }
        public List<OrderAddress> Addresses { get; set; }
        /// <summary>
        /// OrderService walks and edits this list. The IOrderGroup view returns the same instance,
        /// so edits made through either are shared.
        /// </summary>
        public List<OrderForm> OrderForms { get; set; }
        public bool? IsSync { get; set; }

        /// <summary>
        /// Explicit implementations keep the interface-typed members off the public surface. JSON
        /// copying therefore sees only the concrete properties, and callers holding the interface
        /// cannot replace the lists.
        /// </summary>
        IOrderAddress IOrderGroup.BillingAddress => BillingAddress;
        IOrderAddress IOrderGroup.SupplierAddress => SupplierAddress;
        IOrderAddress IOrderGroup.CustomerAddress => CustomerAddress;
        IEnumerable<IOrderAddress> IOrderGroup.Addresses => Addresses;
        IEnumerable<IOrderForm> IOrderGroup.OrderForms => OrderForms;
    }

    /// <summary>
    /// The caller's cart: the order group whose CustomerId is the caller.
    /// </summary>
    public class CartModel : OrderGroup
    {
    }

    /// <summary>
    /// SaveOrderDetailAsync fills in OrderId and OrderFormId. OrderFormId also selects the form
    /// when payments are saved.
    /// </summary>
    public class OrderForm : BaseApplicationEntity, IOrderForm
    {
        public Guid OrderId { get; set; }
        public Guid OrderFormId { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string BillingAddressId { get; set; }
        public string OrderNumber { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal SubTotal { get; set; }
        public decimal ShippingTotal { get; set; }
        public decimal HandlingTotal { get; set; }
        public decimal TaxTotal { get; set; }
        /// <summary>
        /// OrderCalculator reads Total as given and does not compute it from the other totals.
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// Both payment totals are overwritten from payment statuses on every recalculation, so
        /// values set by hand do not last past RecalculateOrderCompleted.
        /// </summary>
        public decimal AuthorizedPaymentTotal { get; set; }
        public decimal CapturedPaymentTotal { get; set; }
        public OrderStatusEnum StatusEnumObj { get; set; }
        public List<MetadataValue> MetadataObjs { get; set; }
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public string MetaContentType { get; set; }
        public bool? IsSync { get; set; }
        public List<OrderLineItem> LineItems { get; set; }
        public List<OrderPayment> Payments { get; set; }

        IEnumerable<ILineItem> IOrderForm.LineItems => LineItems;
        IEnumerable<IPayment> IOrderForm.Payments => Payments;
    }

    /// <summary>
    /// The line item's CustomerId is copied from the cart by the cart handler.
    /// </summary>
    public class OrderLineItem : BaseApplicationEntity, ILineItem
    {
        public Guid OrderId { get; set; }
        public Guid OrderFormId { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public Guid LineItemId { get; set; }
        public string Description { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemDescription { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// Quantity and prices are double, while form and payment amounts are decimal.
        /// OrderCalculator reads neither quantities nor prices.
        /// </summary>
        public double Quantity { get; set; }
        public double PlacedPrice { get; set; }
        public double ListPrice { get; set; }
        public double LineItemDiscountAmount { get; set; }
        public double OrderLevelDiscountAmount { get; set; }
        public double ExtendPrice { get; set; }
        public double SaleTax { get; set; }
        public OrderStatusEnum OrderStatusObj { get; set; }
        public StatusEnum StatusEnumObj { get; set; }
        public string MetaContentType { get; set; }
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public bool? IsSync { get; set; }
    }

    /// <summary>
    /// Unlike the other children, OrderPayment has no base class and declares ApplicationId itself
    /// to satisfy IPayment.
    /// </summary>
    public class OrderPayment : IPayment
    {
        public Guid ApplicationId { get; set; }
        public Guid OrderId { get; set; }
        public Guid OrderFormId { get; set; }
        /// <summary>
        /// PaymentId is the key for replacing payments and for status patches. A detail save swaps
        /// an empty Guid for a new one.
        /// </summary>
        public Guid PaymentId { get; set; }
        public string Description { get; set; }
        public string PaymentDescriptionStatus { get; set; }
        public string BillingAddressId { get; set; }
        /// <summary>
        /// Authorized counts toward AuthorizedPaymentTotal, Captured and Completed count toward
        /// CapturedPaymentTotal, and Pending counts toward neither. PaymentService changes this
        /// value in place.
        /// </summary>
        public PaymentStatusEnum StatusEnumObj { get; set; }
        public TransactionTypeEnum TransactionTypeObj { get; set; }
        public Guid PaymentMethodId { get; set; }
        public string PaymentMethodName { get; set; }
        public DateTime SubmittedTime { get; set; }
        public string SubmittedUserId { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public decimal Amount { get; set; }
        public string ValidationCode { get; set; }
        public string AuthorizationCode { get; set; }
        public string TransactionType { get; set; }
        /// <summary>
        /// GetTransactionControlId derives the payment's transaction-control record id from
        /// TransactionId.
        /// </summary>
        public string TransactionId { get; set; }
        public string ProviderTransactionId { get; set; }
        public string InvoiceNumber { get; set; }
        public int PaymentType { get; set; }
        public string MetaContentType { get; set; }
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public bool? IsSync { get; set; }
    }

    /// <summary>
    /// Addresses link only to their order, not to a form. The BillingAddressId on forms and
    /// payments is a string, whereas OrderAddressId is a Guid.
    /// </summary>
    public class OrderAddress : BaseApplicationEntity, IOrderAddress
    {
        public Guid OrderId { get; set; }
        public Guid OrderAddressId { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string DaytimePhoneNumber { get; set; }
        public string EveningPhoneNumber { get; set; }
        public string Email { get; set; }
        public string FaxNumber { get; set; }
        public string Organization { get; set; }
        public string TaxNo { get; set; }
        public Guid? CountryId { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public Guid? StateId { get; set; }
        public string Province { get; set; }
        public string ProvinceName { get; set; }
        public string District { get; set; }
        public string DistrictName { get; set; }
        public string Ward { get; set; }
        public string WardName { get; set; }
        public string Street { get; set; }
        public string MetaContentType { get; set; }
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public bool? IsSync { get; set; }
    }
}
