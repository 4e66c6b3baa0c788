/*
 * A MediatR save request for orders, answered with an OrderDto.
 */
using MediatR;

namespace GALREVAN.OrderService.Domain
{
    public class UserOrderSaveCommand : OrderSaveCommand, IRequest<OrderDto>
    {
        public UserOrderSaveCommand() { }
    }
}
