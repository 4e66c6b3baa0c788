using FluentValidation;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Domain
{
    public class OrderCancellCommandValidator : BaseCommandValidator<OrderCancellCommand>
    {
        public OrderCancellCommandValidator() : base()
        {
            // Id is a non-nullable Guid, so an id left out arrives as Guid.Empty and is refused here.
            RuleFor(x => x.Id).NotEmpty();
        }
    }
}
