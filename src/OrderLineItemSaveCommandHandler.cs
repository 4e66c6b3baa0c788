/*
 * Loads the order, finds the target form, maps the command to an OrderLineItem, merges it into the
 * form's LineItems, saves the whole order and maps the saved line item back to a DTO. Mapper()
 * builds a fresh AutoMapper configuration on every call, and Handle uses that one instance for
 * both the inbound and the outbound mapping.
 */
using AutoMapper;
using MediatR;
using GALREVAN.OrderService.Business;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// Line-item save handler: adds the line item to its order's form, or replaces the one with the
/// same LineItemId, saves the order and answers with the saved line item.
/// </summary>
public class OrderLineItemSaveCommandHandler : IRequestHandler<OrderLineItemSaveCommand, OrderLineItemDto>
{
    private readonly IOrderService? _baseOrderService;

    public OrderLineItemSaveCommandHandler(IOrderService? baseOrderService)
    {
        _baseOrderService = baseOrderService;
    }

    public virtual async Task<OrderLineItemDto> Handle(OrderLineItemSaveCommand command, CancellationToken cancellationToken)
    {
        // Because of the as cast, a result that is not an OrderGroup fails the same way as a
        // missing order.
        var order = await _baseOrderService!.FindAsync(command.ApplicationId, (OrderId)command.OrderId) as OrderGroup
                    ?? throw new ArgumentException("OrderNotFound");
        // A null OrderForms list also ends in OrderFormNotFound, through the null-conditional
        // Find.
        var form = order.OrderForms?.Find(x => x.OrderFormId == command.OrderFormId) ?? throw new ArgumentException("OrderFormNotFound");
        var mapping = Mapper();
        var lineItem = mapping.Map<OrderLineItemSaveCommand, OrderLineItem>(command);
        (form.LineItems ??= []).ReplaceOrAdd(lineItem, x => x.LineItemId == lineItem.LineItemId);

        var saved = (OrderGroup)await _baseOrderService.SaveAsync(command.ApplicationId, order, true, command.Actor);

        // The response is read from the order that SaveAsync returned, not from the local form,
        // using the same form id and line item id.
        var savedForm = saved.OrderForms.Find(x => x.OrderFormId == form.OrderFormId);
        return mapping.Map<OrderLineItem, OrderLineItemDto>(savedForm.LineItems.Find(x => x.LineItemId == lineItem.LineItemId));
    }

    private async Task<OrderGroup?> MappingCommandToOrderGroup(OrderSaveCommand command)
    {
        var mapping = Mapper();

        await Task.Delay(0);
            
        return mapping.Map<OrderSaveCommand, OrderGroup?>(command);
    }
        
    private async Task<OrderDto?> MappingResponseToDto(OrderGroup? orderGroup)
    {
        var mapping = Mapper();
            
        await Task.Delay(0);

        return mapping.Map<OrderGroup?, OrderDto?>(orderGroup);
    }

    /// <summary>
    /// AllowNullCollections maps null source lists to null instead of empty ones, and
    /// MemberList.None skips validation of unmapped members.
    /// </summary>
    private AutoMapper.IMapper Mapper()
    {
        var mapConfig = new MapperConfiguration(cfg =>
        {
            cfg.AllowNullCollections = true;
            cfg.AllowNullDestinationValues = true;

            cfg.CreateMap<OrderGroup, OrderDto>(MemberList.None);
            cfg.CreateMap<OrderSaveCommand, OrderGroup>(MemberList.None);
            cfg.CreateMap<OrderLineItemSaveCommand, OrderLineItem>(MemberList.None);
            cfg.CreateMap<OrderLineItem, OrderLineItemDto>(MemberList.None);
        });

        return mapConfig.CreateMapper();
    }
}
