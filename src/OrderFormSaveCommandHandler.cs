using MediatR;
using GALREVAN.OrderService.Business;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// Saves a form of an order with its line items and payments: replaces the order's form with that
/// OrderFormId or adds it, saves the order and answers with the saved form.
/// </summary>
public class OrderFormSaveCommandHandler : IRequestHandler<OrderFormSaveCommand, OrderFormDto>
{
    private readonly IOrderService? _orderService;
    private readonly IOrderDtoMapper? _orderDtoMapper;

    public OrderFormSaveCommandHandler(IOrderService? orderService, IOrderDtoMapper? orderDtoMapper)
    {
        _orderService = orderService;
        _orderDtoMapper = orderDtoMapper;
    }

    public virtual async Task<OrderFormDto> Handle(OrderFormSaveCommand command, CancellationToken cancellationToken)
    {
        var order = await _orderService!.FindAsync(command.ApplicationId, (OrderId)command.OrderId) as OrderGroup
                    ?? throw new ArgumentException("OrderNotFound");
        var form = await _orderDtoMapper!.MappingCommandToOrderForm(command);
        (order.OrderForms ??= []).ReplaceOrAdd(form, x => x.OrderFormId == form.OrderFormId);

        var saved = (OrderGroup)await _orderService.SaveAsync(command.ApplicationId, order, true, command.Actor);

        return await _orderDtoMapper.MappingResponseOrderFormToDto(saved.OrderForms.Find(x => x.OrderFormId == form.OrderFormId));
    }
}
