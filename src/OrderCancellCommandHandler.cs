/*
 * Cancels an order: it is looked up by application id and order id, a missing one raises an
 * ArgumentException with "OrderNotFound", and otherwise its status becomes Cancelled before it is
 * saved with the command's actor and mapped to an OrderDto.
 */
using MediatR;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Entities.Enums;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// Cancels an order and answers with the saved order.
/// </summary>
public class OrderCancellCommandHandler : IRequestHandler<OrderCancellCommand, OrderDto>
{
    private readonly IOrderService? _orderService;
    private readonly IOrderDtoMapper? _orderDtoMapper;

    public OrderCancellCommandHandler(IOrderService? orderService, IOrderDtoMapper? orderDtoMapper)
    {
        _orderService = orderService;
        _orderDtoMapper = orderDtoMapper;
    }

    public virtual async Task<OrderDto> Handle(OrderCancellCommand command, CancellationToken cancellationToken)
    {
        var orderFind = await _orderService!.FindAsync(command.ApplicationId, (OrderId)command.Id);

        // Program answers this exception with 400 and the message as the body's only string.
        if (orderFind is null)
            throw new ArgumentException("OrderNotFound");

        orderFind.StatusEnumObj = OrderStatusEnum.Cancelled;

        var saveOrder = await _orderService.SaveAsync(command.ApplicationId, orderFind, true, command.Actor);

        return await _orderDtoMapper!.MappingResponseToDto(saveOrder as OrderGroup)!;
    }
}
