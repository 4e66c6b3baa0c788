using AutoMapper;
using MediatR;
using GALREVAN.OrderService.Business;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// Line-item save handler; the service is injected but the handler builds its result without
/// calling it.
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
        // Returns an empty DTO regardless of the command.
        return new OrderLineItemDto();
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
    /// A new mapper configuration is built on every call, so each mapping pays the configuration
    /// cost again.
    /// </summary>
    private AutoMapper.IMapper Mapper()
    {
        var mapConfig = new MapperConfiguration(cfg =>
        {
            // Null source collections and values map to null instead of empty or default objects.
            cfg.AllowNullCollections = true;
            cfg.AllowNullDestinationValues = true;

            // MemberList.None turns off configuration validation for unmapped members in these two
            // maps.
            cfg.CreateMap<OrderGroup, OrderDto>(MemberList.None);
            cfg.CreateMap<OrderSaveCommand, OrderGroup>(MemberList.None);
        });

        return mapConfig.CreateMapper();
    }
}
