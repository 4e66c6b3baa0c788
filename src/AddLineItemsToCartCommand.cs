/*
 * A batch command that carries several single-item add commands and returns one CartDto.
 */
using FluentValidation;
using MediatR;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace GALREVAN.OrderService.Domain
{
    public class AddLineItemsToCartCommand : BaseOrderCommand, IRequest<CartDto>
    {
        public List<AddLineItemToCartCommand> LineItems { get; set; }
    }

    public class AddLineItemsToCartCommandValidator : BaseCommandValidator<AddLineItemsToCartCommand>
    {
        public AddLineItemsToCartCommandValidator()
        {
            RuleFor(x => x.LineItems)
                .NotNull();

            // Counts items whose Quantity is negative and fails if that count is not 0. For
            // example, quantities 2, 0 and -1 give a count of 1 and fail, while a quantity of 0
            // passes this rule.
            RuleFor(x => x.LineItems.Where(z => z.Quantity < 0).Count())
                .Equal(0)
                .OverridePropertyName(nameof(AddLineItemsToCartCommand.LineItems))
                .When(x => x.LineItems != null);
        }
    }
}
