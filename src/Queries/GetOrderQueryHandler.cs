/*
 * Resolves a GetOrderQuery to a single order and maps it to an OrderDto. Lookup is by order number
 * when one is given, and by order id otherwise.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Domain.Queries;

public class GetOrderQueryHandler : IRequestHandler<GetOrderQuery, OrderDto>
{
    private readonly IOrderService _orderService;
    private readonly IOrderDtoMapper _orderDtoMapper;

    public GetOrderQueryHandler(IOrderService orderService, IOrderDtoMapper orderDtoMapper)
    {
        _orderService = orderService;
        _orderDtoMapper = orderDtoMapper;
    }

    public virtual async Task<OrderDto> Handle(GetOrderQuery command, CancellationToken cancellationToken)
    {
        IOrderGroup? order;

        // A non-blank OrderNumber takes precedence, and OrderId is ignored in that case.
        if (!string.IsNullOrWhiteSpace(command.OrderNumber))
        {
            order = await _orderService.FindAsync(command.ApplicationId, command.OrderNumber);
        }
        else
        {
            order = await _orderService.FindAsync(command.ApplicationId, (OrderId)command.OrderId);
        }

        // The mapper receives null when no order is found, or when the result is not an
        // OrderGroup.
        return await _orderDtoMapper.MappingResponseToDto(order as OrderGroup);
    }
}
