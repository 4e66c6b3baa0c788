/*
 * Validates OrderFormSaveCommand with only the rules inherited from BaseCommandValidator.
 */
namespace GALREVAN.OrderService.Domain
{
    public class OrderFormSaveCommandValidator : BaseCommandValidator<OrderFormSaveCommand>
    {
        public OrderFormSaveCommandValidator() : base() { }
    }
}
