using FluentValidation;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// Requires the payments list, on top of the rules inherited from the base validator.
/// </summary>
public class OrderPaymentsSaveStatusCommandValidator : BaseCommandValidator<OrderPaymentsSaveStatusCommand>
{
    public OrderPaymentsSaveStatusCommandValidator()
    {
        RuleFor(x => x.Payments).NotNull();
    }
}
