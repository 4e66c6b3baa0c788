/*
 * Validator for batch sync updates, with only the base rules.
 */
using GALREVAN.OrderService.Domain;

namespace GALREVAN.OrderService.Domain;

public class OrdersUpdateIsSyncCommandValidator : BaseCommandValidator<OrdersUpdateIsSyncCommand>
{
}
