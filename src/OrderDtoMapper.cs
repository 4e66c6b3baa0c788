/*
 * Converts save commands into business objects, and business objects into DTOs, with one
 * AutoMapper configuration built when the mapper is constructed; Program registers it as a
 * singleton, so that happens once. Each method maps synchronously and wraps the result in a
 * completed Task. MemberList.None on every map means no source or destination member is checked
 * for a match, so a property renamed on one side stops being copied without any error.
 */
using AutoMapper;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// Maps the nested save commands to the business classes and these to the DTOs; null maps to
/// null.
/// </summary>
public class OrderDtoMapper : IOrderDtoMapper
{
    private readonly IMapper _mapper = new MapperConfiguration(cfg =>
    {
        // A null source collection stays null instead of becoming an empty one, and null source
        // values map to null.
        cfg.AllowNullCollections = true;
        cfg.AllowNullDestinationValues = true;

        cfg.CreateMap<OrderSaveCommand, OrderGroup>(MemberList.None);
        cfg.CreateMap<OrderAddressSaveCommand, OrderAddress>(MemberList.None);
        cfg.CreateMap<OrderFormSaveCommand, OrderForm>(MemberList.None);
        cfg.CreateMap<OrderLineItemSaveCommand, OrderLineItem>(MemberList.None);
        cfg.CreateMap<OrderPaymentSaveCommand, OrderPayment>(MemberList.None);

        cfg.CreateMap<OrderGroup, OrderDto>(MemberList.None);
        // One CartModel feeds both the cart DTO and the wishlist DTO.
        cfg.CreateMap<CartModel, CartDto>(MemberList.None);
        cfg.CreateMap<CartModel, WishlistDto>(MemberList.None);
        cfg.CreateMap<OrderAddress, OrderAddressDto>(MemberList.None);
        // Where a destination is typed as the interface, AutoMapper builds the concrete DTO
        // through this map; the same pattern follows for forms, line items and payments.
        cfg.CreateMap<OrderAddress, IOrderAddress>(MemberList.None).As<OrderAddressDto>();
        cfg.CreateMap<OrderForm, OrderFormDto>(MemberList.None);
        cfg.CreateMap<OrderForm, IOrderForm>(MemberList.None).As<OrderFormDto>();
        cfg.CreateMap<OrderLineItem, OrderLineItemDto>(MemberList.None);
        cfg.CreateMap<OrderLineItem, ILineItem>(MemberList.None).As<OrderLineItemDto>();
        cfg.CreateMap<OrderPayment, OrderPaymentDto>(MemberList.None);
        cfg.CreateMap<OrderPayment, IPayment>(MemberList.None).As<OrderPaymentDto>();
    }).CreateMapper();

    public Task<OrderGroup> MappingCommandToOrderGroup(OrderSaveCommand command) =>
        Task.FromResult(_mapper.Map<OrderSaveCommand, OrderGroup>(command));

    public Task<OrderDto> MappingResponseToDto(OrderGroup? orderGroup) =>
        Task.FromResult(_mapper.Map<OrderGroup?, OrderDto>(orderGroup));

    /// <summary>
    /// Mapped eagerly into a list, so each order is mapped once and not again on every enumeration;
    /// a null entry gives a null DTO.
    /// </summary>
    public Task<IEnumerable<OrderDto>> MappingResponseToDto(IEnumerable<OrderGroup?> orderGroups) =>
        Task.FromResult<IEnumerable<OrderDto>>(orderGroups.Select(x => _mapper.Map<OrderGroup?, OrderDto>(x)).ToList());

    public Task<OrderForm> MappingCommandToOrderForm(OrderFormSaveCommand command) =>
        Task.FromResult(_mapper.Map<OrderFormSaveCommand, OrderForm>(command));

    public Task<OrderFormDto> MappingResponseOrderFormToDto(OrderForm? form) =>
        Task.FromResult(_mapper.Map<OrderForm?, OrderFormDto>(form));

    public Task<OrderPayment> MappingCommandToOrderPayment(OrderPaymentSaveCommand command) =>
        Task.FromResult(_mapper.Map<OrderPaymentSaveCommand, OrderPayment>(command));

    public Task<OrderPaymentDto> MappingResponseOrderPaymentToDto(OrderPayment? payment) =>
        Task.FromResult(_mapper.Map<OrderPayment?, OrderPaymentDto>(payment));

    public Task<IEnumerable<OrderPaymentDto>> MappingResponseOrderPaymentToDto(IEnumerable<OrderPayment?> payments) =>
        Task.FromResult<IEnumerable<OrderPaymentDto>>(payments.Select(x => _mapper.Map<OrderPayment?, OrderPaymentDto>(x)).ToList());

    public Task<CartDto> MappingResponseToCartDto(CartModel cart) =>
        Task.FromResult(_mapper.Map<CartModel, CartDto>(cart));

    public Task<WishlistDto> MappingResponseToWishlistDto(CartModel cart) =>
        Task.FromResult(_mapper.Map<CartModel, WishlistDto>(cart));
}
