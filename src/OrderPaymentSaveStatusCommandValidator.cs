/*
 * Adds a NotNull rule for PaymentId on top of the base validator's rules.
 */
using FluentValidation;
using GALREVAN.OrderService.Domain;

namespace GALREVAN.OrderService.Domain;

public class OrderPaymentSaveStatusCommandValidator : BaseCommandValidator<OrderPaymentSaveStatusCommand>
{
    public OrderPaymentSaveStatusCommandValidator()
    {
        RuleFor(x => x.PaymentId).NotNull();
    }
}
