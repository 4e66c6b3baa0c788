/*
 * A command that sets the quantity of one cart line item, with a validator that requires a
 * positive quantity.
 */
using FluentValidation;
using MediatR;
using System;
using System.ComponentModel.DataAnnotations;

namespace GALREVAN.OrderService.Domain
{
    public class LineItemCartQuantitySaveCommand : BaseOrderCommand, IRequest<CartDto>
    {
        public Guid LineItemId { get; set; }

        public double Quantity { get; set; }
    }

    public class LineItemCartQuantitySaveCommandValidator : BaseCommandValidator<LineItemCartQuantitySaveCommand>
    {
        public LineItemCartQuantitySaveCommandValidator()
        {

            // Quantity is a double, which cannot be null, so this rule always passes.
            RuleFor(x => x.Quantity)
                .NotNull();

            // Rejects 0 and negative values; for example, 0.5 passes and 0 fails.
            RuleFor(x => x.Quantity)
                .GreaterThan(0);

        }
    }
}
