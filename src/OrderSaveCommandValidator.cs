/*
 * Validator for order save requests, with only the base rules.
 */
using GALREVAN.OrderService.Domain;

namespace GALREVAN.OrderService.Domain;

public class OrderSaveCommandValidator : BaseCommandValidator<OrderSaveCommand>
{
}
