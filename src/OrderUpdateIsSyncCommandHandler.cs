/*
 * Loads one order by Id, sets its IsSync flag, passes the same value to UpdateSyncAllDetail, saves
 * the order and maps the saved order to a DTO.
 */
using MediatR;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Domain;

public class OrderUpdateIsSyncCommandHandler : IRequestHandler<OrderUpdateIsSyncCommand, OrderDto>
{
    private readonly IOrderService? _orderService;
    private readonly IOrderDtoMapper? _orderDtoMapper;

    public OrderUpdateIsSyncCommandHandler(IOrderService? orderService, IOrderDtoMapper? orderDtoMapper)
    {
        _orderService = orderService;
        _orderDtoMapper = orderDtoMapper;
    }

    public virtual async Task<OrderDto> Handle(OrderUpdateIsSyncCommand command,
        CancellationToken cancellationToken)
    {
        var orderFind = await _orderService!.FindAsync(command.ApplicationId, (OrderId)command.Id);

        // A missing order throws ArgumentException("OrderNotFound") before anything is changed.
        if (orderFind is null)
            throw new ArgumentException("OrderNotFound");

        // A null IsSync is copied as null as well; nothing filters it out.
        orderFind.IsSync = command.IsSync;

        orderFind.UpdateSyncAllDetail(command.IsSync);

        var saveOrder = await _orderService.SaveAsync(command.ApplicationId, orderFind, true, command.Actor);

        return await _orderDtoMapper!.MappingResponseToDto(saveOrder as OrderGroup)!;
    }
}
