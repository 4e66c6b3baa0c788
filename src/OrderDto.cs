using GALREVAN.Framework.Entities;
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
    /// Order group data object that the handler's mapper produces from OrderGroup. WishlistDto
    /// inherits every member of this class unchanged.
    /// </summary>
    public class OrderDto : BaseEntity, IOrderGroup
    {
        /// <summary>
        /// Id is a Guid, while AddressId, SupplierAddressId and CustomerAddressId below are
        /// strings. OrderSaveCommand.AddressId, by contrast, is a Guid.
        /// </summary>
        public Guid Id { get; set; }

        public string Type { get; set; }
        public string OrderNumber { get; set; }
        /// <summary>
        /// Internal display name of the order group. This name appears only on Customer Service pages and is not customer-facing.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Customer-facing display name of the order group.
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// Default currency to use for the order group.
        /// </summary>
        public string BillingCurrency { get; set; }

        /// <summary>
        /// Total amount of all orders in group. OrderGroup subtotal is the sum of the subtotals of all OrderForm objects in the Forms collection.
        /// </summary>
        public virtual decimal? OrderFormsTotal { get; set; }

        /// <summary>
        /// Custom date that can be used for either start or end custom terms. CustomTermEndDate is not used by Optimized Cart.
        /// </summary>
        public virtual DateTime? CustomTermEndDate { get; set; }

        /// <summary>
        /// Date of last payment for the customer.
        /// </summary>
        public virtual DateTime? LastPaymentDate { get; set; }

        /// <summary>
        /// The date to use for the OrderGroup. Defaults to OrderFormDate.
        /// </summary>
        public virtual DateTime? OrderDate { get; set; }

        /// <summary>
        /// The customer's unique identifier.
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// Name for the customer.
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// Optional information that describes the object. This could be useful to describe carts or purchase orders for different uses.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Channel where the order group is created: e.g. "ek-web"
        /// </summary>
        public virtual string CreatedChannel { get; set; }

        /// <summary>
        /// Addresses collection of address objects for the OrderGroup. Only one billing address can exist in the collection.
        /// </summary>
        public virtual string AddressId { get; set; }
        /// <summary>
        /// đại chỉ nguồn, xuất phát của tien tiền
        /// </summary>
        public virtual string SupplierAddressId { get; set; }
        /// <summary>
        /// Customer address id, kept beside AddressId and SupplierAddressId. CustomerAddress below
        /// is the matching address object.
        /// </summary>
        public virtual string CustomerAddressId { get; set; }

        /// <summary>
        /// trạng thai đơn hàng
        /// </summary>
        public OrderStatusEnum StatusEnumObj { get; set; }


        /// <summary>
        /// Metadata cua Order
        /// </summary>
        public List<MetadataValue> MetadataObjs { get; set; }
        /// <summary>
        /// Content metadata list. It is separate from MetadataObjs, and MetaContentType describes
        /// its kind.
        /// </summary>
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public string MetaContentType { get; set; }

        /// <summary>
        /// Labels attached to the order. This list may be null.
        /// </summary>
        public List<LabelsObj> LabelsObjs { get; set; }

        /// <summary>
        /// WorkflowState is free text here, while OrderSaveCommand limits it to 30 characters.
        /// </summary>
        public string WorkflowState { get; set; }

        public string TrackingNumber { get; set; }

        /// <summary>
        /// The three address properties are typed as IOrderAddress. AutoMapper therefore needs a
        /// concrete type, such as OrderAddressDto, to build them.
        /// </summary>
        public IOrderAddress BillingAddress { get; set; }

        public IOrderAddress SupplierAddress { get; set; }

        public IOrderAddress CustomerAddress { get; set; }

        /// <summary>
        /// All addresses of the group. The billing, supplier and customer addresses are also
        /// exposed above as separate properties.
        /// </summary>
        public IEnumerable<IOrderAddress> Addresses { get; set; }


        /// <summary>
        /// The forms of this group. OrderFormsTotal is described as the sum of the form subtotals,
        /// but nothing in this class computes it.
        /// </summary>
        public IEnumerable<IOrderForm> OrderForms { get; set; }
        /// <summary>
        /// IsSync is nullable, so null is a separate state next to true and false.
        /// </summary>
        public bool? IsSync { get; set; }
    }
}
