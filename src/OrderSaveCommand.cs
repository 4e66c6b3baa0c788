using MediatR;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.OrderService.Entities.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GALREVAN.OrderService.Domain
{
    /// <summary>
    /// Request to save an order group, with its address and form save requests nested inside.
    /// </summary>
    public class OrderSaveCommand : BaseOrderCommand, IRequest<OrderDto>
    {
        public Guid Id { get; set; }
        [StringLength(255)]
        public string Name { get; set; }

        [StringLength(30)]
        public string Type { get; set; }

        /// <summary>
        /// The order number is limited to 20 characters.
        /// </summary>
        [StringLength(20)]
        public string OrderNumber { get; set; }

        [StringLength(100)]
        public string DisplayName { get; set; }

        [StringLength(64)]
        public virtual string CreatedChannel { get; set; }

        public string Description { get; set; }
        /// <summary>
        /// The customer's unique identifier.
        /// </summary>
        [StringLength(100)]
        public string CustomerId { get; set; }

        /// <summary>
        /// Name for the customer.
        /// </summary>
        [StringLength(200)]
        public string CustomerName { get; set; }

        /// <summary>
        /// Addresses collection of address objects for the OrderGroup. Only one billing address can exist in the collection.
        /// </summary>
        public Guid AddressId { get; set; }
        /// <summary>
        /// The supplier address id is a string, while AddressId above is a Guid.
        /// </summary>
        public virtual string SupplierAddressId { get; set; }

        /// <summary>
        /// The billing currency is limited to 10 characters.
        /// </summary>
        [StringLength(10)]
        public string BillingCurrency { get; set; }

        public DateTime? CustomTermEndDate { get; set; }

        /// <summary>
        /// The date to use for the OrderGroup. Defaults to OrderFormDate.
        /// </summary>
        public DateTime? OrderDate { get; set; }

        /// <summary>
        /// trạng thai đơn hàng
        /// </summary>
        public OrderStatusEnum StatusEnumObj { get; set; }


        /// <summary>
        /// Metadata cua Order
        /// </summary>
        public List<MetadataValue> MetadataObjs { get; set; }
        public List<MetadataValue> MetadataContentObjs { get; set; }
        public string MetaContentType { get; set; }

        public List<LabelsObj> LabelsObjs { get; set; }

        [StringLength(30)]
        public string WorkflowState { get; set; }

        /// <summary>
        /// CreatedOnDate is supplied by the caller and may be null.
        /// </summary>
        public DateTime? CreatedOnDate { get; set; }


        /// <summary>
        /// Addresses and forms arrive as nested save requests. Either list may be null.
        /// </summary>
        public IEnumerable<OrderAddressSaveCommand> Addresses { get; set; }
        public IEnumerable<OrderFormSaveCommand> OrderForms { get; set; }
    }
}
