/*
 * Contract for async conversions between save commands, stored order entities and DTOs for orders,
 * order forms and payments, with list overloads. Entity-to-DTO methods accept null entities.
 */
using GALREVAN.OrderService.Business;

namespace GALREVAN.OrderService.Domain;

public interface IOrderDtoMapper
{
    Task<OrderGroup> MappingCommandToOrderGroup(OrderSaveCommand command);
    Task<OrderDto> MappingResponseToDto(OrderGroup? orderGroup);
    Task<IEnumerable<OrderDto>> MappingResponseToDto(IEnumerable<OrderGroup?> orderGroups);

    Task<OrderForm> MappingCommandToOrderForm(OrderFormSaveCommand command);
    Task<OrderFormDto> MappingResponseOrderFormToDto(OrderForm? form);

    Task<OrderPayment> MappingCommandToOrderPayment(OrderPaymentSaveCommand command);
    Task<OrderPaymentDto> MappingResponseOrderPaymentToDto(OrderPayment? payment);
    Task<IEnumerable<OrderPaymentDto>> MappingResponseOrderPaymentToDto(IEnumerable<OrderPayment?> payments);

    /// <summary>
    /// The cart and wishlist DTOs are both built from the same CartModel type.
    /// </summary>
    Task<CartDto> MappingResponseToCartDto(CartModel cart);
    Task<WishlistDto> MappingResponseToWishlistDto(CartModel cart);
}
