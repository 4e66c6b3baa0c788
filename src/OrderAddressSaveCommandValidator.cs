/*
 * Validates OrderAddressSaveCommand with only the rules inherited from BaseCommandValidator.
 */
namespace GALREVAN.OrderService.Domain
{
    public class OrderAddressSaveCommandValidator : BaseCommandValidator<OrderAddressSaveCommand>
    {
        public OrderAddressSaveCommandValidator() : base() { }
    }
}
