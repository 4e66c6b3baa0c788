/*
 * Holds one line item of an order form: links to its order and form, the customer, the item, its
 * quantity and price figures, and two statuses.
 */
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
    /// Phân quyền dữ liệu: Customer là người share dữ liệu (DataRoleConstants.Customer.Id)
    /// </summary>
    public class OrderLineItemDto : BaseApplicationEntity, ILineItem
    {
        /// <summary>
        /// The unique identifier for single order, not order group.
        /// </summary>
        public Guid OrderId { get; set; }

        /// <summary>
        /// ID đơn hàng
        /// </summary>
        public Guid OrderFormId { get; set; }

        [StringLength(100)]
        public string CustomerId { get; set; }

        [StringLength(200)]
        public string CustomerName { get; set; }

        /// <summary>
        /// Id trong danh sách lineitem của Order
        /// </summary>
        public Guid LineItemId { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// MaxLength and StringLength both limit the string's length during validation.
        /// </summary>
        [MaxLength(50)]
        public string ItemId { get; set; }

        [MaxLength(255)]
        public string ItemName { get; set; }

        [MaxLength(500)]
        public string ItemDescription { get; set; }

        public virtual string Unit { get; set; }
        /// <summary>
        /// A new line item starts with a quantity of 1, not 0.
        /// </summary>
        public virtual double Quantity { get; set; } = 1;
        /// <summary>
        /// Prices here are double, while the totals on OrderFormDto are decimal. C# has no implicit
        /// conversion from double to decimal, so adding these into a form total needs an explicit
        /// cast.
        /// </summary>
        public virtual double PlacedPrice { get; set; }
        public virtual double ListPrice { get; set; }
        public virtual double LineItemDiscountAmount { get; set; }
        public virtual double OrderLevelDiscountAmount { get; set; }
        public virtual double ExtendPrice { get; set; }
        public virtual double SaleTax { get; set; }
        /// <summary>
        /// OrderStatusObj holds the order status. StatusEnumObj below is the framework StatusEnum,
        /// unlike OrderFormDto, where StatusEnumObj is the order status.
        /// </summary>
        public OrderStatusEnum OrderStatusObj { get; set; }

        public StatusEnum StatusEnumObj { get; set; }

        public string MetaContentType { get; set; }
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public bool? IsSync { get; set; }
    }
}
