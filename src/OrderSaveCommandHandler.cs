/*
 * Saves an order from its command: the mapper builds an OrderGroup, SaveOrderDetailAsync stores
 * it, and the order is then read again by the returned id, so the DTO comes from that reload and
 * not from the save result. A reloaded order that is not an OrderGroup reaches the mapper as null.
 */
using MediatR;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Domain;

public class OrderSaveCommandHandler : IRequestHandler<OrderSaveCommand, OrderDto>
{
    private readonly IOrderService? _orderService;
    private readonly IOrderDtoMapper? _orderDtoMapper;

    public OrderSaveCommandHandler(IOrderService? orderService, IOrderDtoMapper? orderDtoMapper)
    {
        _orderService = orderService;
        _orderDtoMapper = orderDtoMapper;
    }

    public virtual async Task<OrderDto> Handle(OrderSaveCommand command, CancellationToken cancellationToken)
    {
        var orderGroupMapping = await _orderDtoMapper!.MappingCommandToOrderGroup(command);

        IOrderGroup orderGroup = await _orderService!.SaveOrderDetailAsync(command.ApplicationId, orderGroupMapping!, command.Actor);

        IOrderGroup orderGroupResponse = await _orderService.FindAsync(command.ApplicationId, (OrderId)orderGroup.Id);

        return await _orderDtoMapper.MappingResponseToDto(orderGroupResponse as OrderGroup)!;
    }
}
