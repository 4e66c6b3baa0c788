/*
 * A command that removes one line item from a cart, identified by LineItemId.
 */
using FluentValidation;
using MediatR;
using System;

namespace GALREVAN.OrderService.Domain
{
    public class RemoveLineItemCartCommand : BaseOrderCommand, IRequest<CartDto>
    {
        public Guid LineItemId { get; set; }
    }

    public class RemoveLineItemCartCommandValidator : BaseCommandValidator<RemoveLineItemCartCommand>
    {
        public RemoveLineItemCartCommandValidator()
        {

            // NotEmpty rejects the default Guid value, so a LineItemId left unset fails
            // validation.
            RuleFor(x => x.LineItemId)
                .NotEmpty();
        }
    }
}
