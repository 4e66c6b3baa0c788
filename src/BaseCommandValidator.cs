/*
 * The base validator for every command here: it registers the ApplicationId NotNull rule before
 * any rule of a subclass.
 */
using FluentValidation;

namespace GALREVAN.OrderService.Domain
{
    public class BaseCommandValidator<T> : AbstractValidator<T> where T : BaseOrderCommand
    {
        public BaseCommandValidator()
        {

            RuleFor(x => x.ApplicationId)
                .NotNull();
        }
    }
}
