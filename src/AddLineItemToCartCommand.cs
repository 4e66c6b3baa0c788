/*
 * Commands that add one line item to a cart and are sent through MediatR, which returns a CartDto.
 * AddLineItemToCartCommandValidator inherits the ApplicationId check from BaseCommandValidator and
 * adds one Quantity rule of its own.
 */
using FluentValidation;
using MediatR;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.OrderService.Entities.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace GALREVAN.OrderService.Domain
{
    public class AddLineItemToCartCommand : BaseOrderCommand, IRequest<CartDto>
    {
        /// <summary>
        /// Marked to be skipped by serializers that honor data-contract attributes, so OrderId,
        /// OrderFormId, CustomerId and CustomerName are not read from or written to the serialized
        /// payload.
        /// </summary>
        [IgnoreDataMember]
        public Guid OrderId { get; set; }

        [IgnoreDataMember]
        public Guid OrderFormId { get; set; }

        /// <summary>
        /// The length attributes here only take effect where data annotations are checked; the
        /// FluentValidation validator below does not check them.
        /// </summary>
        [StringLength(100)]
        [IgnoreDataMember]
        public string CustomerId { get; set; }

        [StringLength(200)]
        [IgnoreDataMember]
        public string CustomerName { get; set; }

        public Guid LineItemId { get; set; }

        [MaxLength(50)]
        public string ItemId { get; set; }

        [MaxLength(255)]
        public string ItemName { get; set; }

        [MaxLength(500)]
        public string ItemDescription { get; set; }

        public double Quantity { get; set; }

        public double PlacedPrice { get; set; }

        public double ListPrice { get; set; }

        public double LineItemDiscountAmount { get; set; }

        public double OrderLevelDiscountAmount { get; set; }

        public double ExtendPrice { get; set; }

        public double SaleTax { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public OrderStatusEnum OrderStatusObj { get; set; }

        public string MetaContentType { get; set; }

        public List<MetadataValue> MetadataContentObjs { get; set; }
    }

    public class AddLineItemToCartCommandValidator : BaseCommandValidator<AddLineItemToCartCommand>
    {
        public AddLineItemToCartCommandValidator()
        {

            // Quantity must be above zero, so 0 and negative values are both rejected.
            RuleFor(x => x.Quantity)
                .GreaterThan(0);

        }
    }
}
