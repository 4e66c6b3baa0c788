using FluentValidation;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// Declares no rules of its own; only rules inherited from the base validator apply.
/// </summary>
public class OrderPaymentsSaveStatus : BaseCommandValidator<OrderPaymentsSaveStatusCommand>
{
    public OrderPaymentsSaveStatus()
    {
    }
}
