using FluentValidation;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Domain
{
    public class OrderCancellCommandValidator : BaseCommandValidator<OrderCancellCommand>
    {
        public OrderCancellCommandValidator() : base()
        {
            // Id is a non-nullable Guid, so it is never null. This rule therefore never fails, and
            // Guid.Empty still passes.
            RuleFor(x => x.Id).NotNull();
        }
    }
}
