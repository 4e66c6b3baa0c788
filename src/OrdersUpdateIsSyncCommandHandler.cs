/*
 * Applies several sync-flag updates: each order is loaded and changed in memory in command order,
 * then all of them are saved in one SaveAsync call and mapped back to DTOs. Because the save comes
 * after the loop, one missing order throws before any order is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MediatR;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Domain;

public class OrdersUpdateIsSyncCommandHandler : IRequestHandler<OrdersUpdateIsSyncCommand, IEnumerable<OrderDto>>
{
    private readonly IOrderService? _orderService;
    private readonly IOrderDtoMapper? _orderDtoMapper;

    public OrdersUpdateIsSyncCommandHandler(IOrderService? orderService, IOrderDtoMapper? orderDtoMapper)
    {
        _orderService = orderService;
        _orderDtoMapper = orderDtoMapper;
    }

    public virtual async Task<IEnumerable<OrderDto>> Handle(OrdersUpdateIsSyncCommand command,
        CancellationToken cancellationToken)
    {
        var ordersPayload = new List<IOrderGroup>();

        // A null Orders list throws NullReferenceException; an empty list leads to a save of an
        // empty list.
        foreach (var order in command.Orders!)
        {
            var orderFind = await _orderService!.FindAsync(command.ApplicationId, (OrderId)order.Id);

            if (orderFind is null)
                throw new ArgumentException("OrderNotFound");

            orderFind.IsSync = order.IsSync;

            orderFind.UpdateSyncAllDetail(order.IsSync);

            ordersPayload.Add(orderFind);
        }

        var savedOrders = await _orderService!.SaveAsync(command.ApplicationId, ordersPayload, true, command.Actor);

        // Saved orders that are not an OrderGroup become null entries in the sequence given to the
        // mapper.
        return await _orderDtoMapper!.MappingResponseToDto(savedOrders.Select(x => x as OrderGroup));
    }
}
