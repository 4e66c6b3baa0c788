/*
 * Validator for line-item save requests, with only the base rules.
 */
namespace GALREVAN.OrderService.Domain;

public class OrderLineItemSaveCommandValidator : BaseCommandValidator<OrderLineItemSaveCommand>
{
}
