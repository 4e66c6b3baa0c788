/*
 * A command that removes several cart line items by id in one request.
 */
using FluentValidation;
using MediatR;
using System;
using System.Collections.Generic;

namespace GALREVAN.OrderService.Domain
{
    public class RemoveLineItemsCartCommand : BaseOrderCommand, IRequest<CartDto>
    {
        public IEnumerable<Guid> LineItemIds { get; set; }
    }

    public class RemoveLineItemsCartCommandValidator : BaseCommandValidator<RemoveLineItemsCartCommand>
    {
        public RemoveLineItemsCartCommandValidator()
        {

            // Only null is rejected here, so an empty sequence of ids passes validation.
            RuleFor(x => x.LineItemIds)
                .NotNull();
        }
    }
}
