using MediatR;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.OrderService.Entities.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GALREVAN.OrderService.Domain
{
    /// <summary>
    /// Request to save one order form, with its line items and payments nested inside.
    /// </summary>
    public class OrderFormSaveCommand : BaseOrderCommand, IRequest<OrderFormDto>
    {
        /// <summary>
        /// OrderId links the form to its parent order group, and OrderFormId identifies the form
        /// itself.
        /// </summary>
        public Guid OrderId { get; set; }
        public Guid OrderFormId { get; set; }
        /// <summary>
        /// Typically corresponds to the client type: e.g. Retail, Corp or Vip
        /// </summary>
        [StringLength(30)]
        public string Type { get; set; }
        /// <summary>
        /// Friendly name for the OrderForm. Client specific. Not the same as lineitem.DisplayName. 
        /// This is NOT the purchase name for this order and must never be used as such. 
        /// This is to give a friendly name if the user has more than one cart ie. "Business Cart"
        /// </summary>
        [StringLength(30)]
        public string Name { get; set; }
        /// <summary>
        /// Default Address Id for the Billing
        /// </summary>
        public string BillingAddressId { get; set; }
        /// <summary>
        /// Order number for this order.
        /// </summary>
        public string OrderNumber { get; set; }
        /// <summary>
        /// Số tiền khuyến mại.
        ///     
        /// Số tiền khuyến mại đầu tiên gắn ở cấp ORDER dẫn đến
        /// Send khuyến măi cho đôi tác dựa vào OrderNumber của đối tác (ngôn ngữ khác)
        /// </summary>
        public decimal DiscountAmount { get; set; }
        /// <summary>
        /// Main subtotal of the order form, sum of all of the line item total prices.
        /// Subtotal = sum of ExtendedPrice of lineitem in  order form - total discount of lineitem
        /// </summary> 
        public decimal SubTotal { get; set; }

        /// <summary>
        /// Total shipping costs of the order form.
        /// </summary>
        public decimal ShippingTotal { get; set; }

        /// <summary>
        /// Total handling costs of the order form.
        /// </summary>
        public decimal HandlingTotal { get; set; }

        /// <summary>
        /// Tổng thuế của các line items, ohandling, và shipping
        /// Tổng thuế of all of the taxes on the order form.
        /// </summary>
        public decimal TaxTotal { get; set; }

        /// <summary>
        /// Tổng tièn phỉa trả của các line items, ohandling, và shipping
        /// Grand total of the order, combining line items, shipping, and handling totals.
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// Federated Order Processing ???????
        /// </summary>
        public decimal AuthorizedPaymentTotal { get; set; }

        /// <summary>
        ///Federated Order Processing ???????
        /// </summary>
        public decimal CapturedPaymentTotal { get; set; }

        /// <summary>
        /// Long description of the order group.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Trạng thái củe OrderForm
        /// </summary>
        public OrderStatusEnum StatusEnumObj { get; set; }

        /// <summary>
        /// Metadata cua Order
        /// </summary>
        public List<MetadataValue> MetadataObjs { get; set; }
        /// <summary>
        /// Content metadata list. MetaContentType describes its kind.
        /// </summary>
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public string MetaContentType { get; set; }

        /// <summary>
        /// Line items and payments arrive as nested save requests, not as data objects. Either list
        /// may be null.
        /// </summary>
        public IEnumerable<OrderLineItemSaveCommand> LineItems { get; set; }
        public IEnumerable<OrderPaymentSaveCommand> Payments { get; set; }
    }
}
