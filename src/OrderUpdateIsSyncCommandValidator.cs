/*
 * Validator for single-order sync updates, with only the base rules.
 */
using GALREVAN.OrderService.Domain;

namespace GALREVAN.OrderService.Domain;

public class OrderUpdateIsSyncCommandValidator : BaseCommandValidator<OrderUpdateIsSyncCommand>
{
}
