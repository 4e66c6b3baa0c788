using FluentValidation;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// Requires the payments list, on top of the rules inherited from the base validator.
/// </summary>
public class OrderPaymentsSaveStatus : BaseCommandValidator<OrderPaymentsSaveStatusCommand>
{
    public OrderPaymentsSaveStatus()
    {
        RuleFor(x => x.Payments).NotNull();
    }
}
