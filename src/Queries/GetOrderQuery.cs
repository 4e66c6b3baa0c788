/*
 * Query that fetches a single order by its id or by its order number.
 */
using MediatR;

namespace GALREVAN.OrderService.Domain.Queries;

public class GetOrderQuery : BaseOrderCommand, IRequest<OrderDto>
{
    public Guid OrderId { get; set; }
    public string? OrderNumber { get; set; }

    public GetOrderQuery()
    {
    }
}
