/*
 * Validator for user order saves; it adds no rules beyond its base validator's.
 */
namespace GALREVAN.OrderService.Domain
{
    public class UserOrderSaveCommandValidator : BaseCommandValidator<UserOrderSaveCommand>
    {
        public UserOrderSaveCommandValidator()
        {
        }
    }
}
