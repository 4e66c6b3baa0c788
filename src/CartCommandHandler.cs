using AutoMapper;
using MediatR;
using GALREVAN.OrderService.Business;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// The caller's cart requests. The cart is the order group whose CustomerId is the command's
/// Actor, started with one form when the caller has none; each request saves it and answers with it.
/// </summary>
public class CartCommandHandler : BaseWishlistCommandHandler,
    IRequestHandler<AddLineItemToCartCommand, CartDto>,
    IRequestHandler<AddLineItemsToCartCommand, CartDto>,
    IRequestHandler<LineItemCartQuantitySaveCommand, CartDto>,
    IRequestHandler<RemoveLineItemCartCommand, CartDto>,
    IRequestHandler<RemoveLineItemsCartCommand, CartDto>
{
    private static readonly IMapper LineItemMapper = new MapperConfiguration(cfg =>
    {
        cfg.AllowNullCollections = true;
        cfg.CreateMap<AddLineItemToCartCommand, OrderLineItem>(MemberList.None);
    }).CreateMapper();

    private readonly IOrderDtoMapper _orderDtoMapper;

    public CartCommandHandler(IOrderService orderService, IOrderDtoMapper orderDtoMapper) : base(orderService)
    {
        _orderDtoMapper = orderDtoMapper;
    }

    public Task<CartDto> Handle(AddLineItemToCartCommand command, CancellationToken cancellationToken) =>
        SaveCart(command, cart => Add(cart, command));

    public Task<CartDto> Handle(AddLineItemsToCartCommand command, CancellationToken cancellationToken) =>
        SaveCart(command, cart => command.LineItems.ForEach(lineItem => Add(cart, lineItem)));

    public Task<CartDto> Handle(LineItemCartQuantitySaveCommand command, CancellationToken cancellationToken) =>
        SaveCart(command, cart =>
        {
            var lineItem = cart.OrderForms.SelectMany(x => x.LineItems ?? []).FirstOrDefault(x => x.LineItemId == command.LineItemId)
                           ?? throw new ArgumentException("LineItemNotFound");
            lineItem.Quantity = command.Quantity;
        });

    public Task<CartDto> Handle(RemoveLineItemCartCommand command, CancellationToken cancellationToken) =>
        SaveCart(command, cart => Remove(cart, [command.LineItemId]));

    public Task<CartDto> Handle(RemoveLineItemsCartCommand command, CancellationToken cancellationToken) =>
        SaveCart(command, cart => Remove(cart, command.LineItemIds));

    private async Task<CartDto> SaveCart(BaseOrderCommand command, Action<CartModel> change)
    {
        var cart = await _orderService.GetCartAsync(command.ApplicationId, command.Actor);
        change(cart);

        var saved = await _orderService.SaveAsync(command.ApplicationId, cart, true, command.Actor);

        return await _orderDtoMapper.MappingResponseToCartDto((CartModel)saved);
    }

    /// <summary>
    /// Adds the item to the cart's form; its customer is the cart's, and the save gives it the
    /// cart's order and form and, when it has none, an id.
    /// </summary>
    private static void Add(CartModel cart, AddLineItemToCartCommand command)
    {
        var lineItem = LineItemMapper.Map<AddLineItemToCartCommand, OrderLineItem>(command);
        lineItem.CustomerId = cart.CustomerId;
        (cart.OrderForms[0].LineItems ??= []).Add(lineItem);
    }

    private static void Remove(CartModel cart, IEnumerable<Guid> lineItemIds)
    {
        foreach (var form in cart.OrderForms)
            form.LineItems?.RemoveAll(x => lineItemIds.Contains(x.LineItemId));
    }
}
