/*
 * Saves one payment: IOrderDtoMapper turns the command into an OrderPayment, IOrderService saves
 * it as a one-element batch addressed by the payment's own order and form ids, and the first saved
 * payment is mapped back to a DTO.
 */
using System.Linq;
using MediatR;
using GALREVAN.OrderService.Business;

namespace GALREVAN.OrderService.Domain;

public class OrderPaymentSaveCommandHandler : IRequestHandler<OrderPaymentSaveCommand, OrderPaymentDto>
{
    private readonly IOrderService _orderService;
    private readonly IOrderDtoMapper _orderDtoMapper;

    public OrderPaymentSaveCommandHandler(IOrderService orderService, IOrderDtoMapper orderDtoMapper)
    {
        _orderService = orderService;
        _orderDtoMapper = orderDtoMapper;
    }
        
    public virtual async Task<OrderPaymentDto> Handle(OrderPaymentSaveCommand command, CancellationToken cancellationToken)
    {
        var orderPayment = await _orderDtoMapper.MappingCommandToOrderPayment(command);
                    
        var savedPayments = await _orderService.SaveOrderPaymentsAsync(command.ApplicationId, (OrderId)orderPayment.OrderId,
            (OrderFormId)orderPayment.OrderFormId, new[] {orderPayment}, command.Actor);

        var orderPaymentResult = savedPayments.FirstOrDefault();
        
        // An empty batch result, or a result that is not an OrderPayment, reaches the mapper as
        // null.
        return await _orderDtoMapper.MappingResponseOrderPaymentToDto(orderPaymentResult as OrderPayment)!;
    }

}
