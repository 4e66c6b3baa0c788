using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.OrderService.Entities.Enums;
using GALREVAN.OrderService.Entities.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GALREVAN.OrderService.Domain
{
    /// <summary>
    /// One form inside an order group, holding its own line items, payments and monetary totals.
    /// </summary>
    public class OrderFormDto : BaseApplicationEntity, IOrderForm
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
        /// Subtotal of the order form. The sum of the extended prices of the line items in the shopping cart. 
        /// This value must be calculated so that when this value is added to the value of the ShippingTotal, HandlingTotal, TaxTotal, 
        /// and DiscountAmount properties, the result is the Total amount of the order.
        ///     Subtotal = sum of ExtendedPrice of lineitem in  order form - total discount of lineitem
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
        ///  * Total thuế phỉa giống nhau trong " order", tức là bằng tổng thuế phải nợ của " workflow form"
        /// </summary>
        public decimal TaxTotal { get; set; }

        /// <summary>
        /// Tổng tièn phỉa case hàng ở order, & tất cả  line item, và shipping and handling ,
        /// * Tổng tièn phỉa giống nhau trong " order", tức là bằng tổng phải trả của " workflow Form", ko phải của từng order ở đó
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
        /// Trạng thái củe OrderForm
        /// </summary>
        public OrderStatusEnum StatusEnumObj { get; set; }

        /// <summary>
        /// Metadata cua Order
        /// </summary>
        public List<MetadataValue> MetadataObjs { get; set; }
        /// <summary>
        /// Content metadata list, separate from MetadataObjs. MetaContentType describes its kind.
        /// </summary>
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public string MetaContentType { get; set; }

        /// <summary>
        /// Null here is a separate state from false.
        /// </summary>
        public bool? IsSync { get; set; }

        /// <summary>
        /// Line items and payments are typed as interfaces, so mapping needs concrete types such as
        /// OrderLineItemDto and OrderPaymentDto. Either list may be null.
        /// </summary>
        public IEnumerable<ILineItem> LineItems { get; set; }
        /// <summary>
        /// Payment entries for this form.
        /// </summary>
        public IEnumerable<IPayment> Payments { get; set; }
    }
}
