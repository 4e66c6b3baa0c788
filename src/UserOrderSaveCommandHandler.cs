/*
 * Handles user order save requests, running the inherited save only after a lookup of the order
 * for that user succeeds.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using GALREVAN.OrderService.Business;

namespace GALREVAN.OrderService.Domain
{
    public class UserOrderSaveCommandHandler : OrderSaveCommandHandler, IRequestHandler<UserOrderSaveCommand, OrderDto>
    {
        private readonly IOrderService _orderService;

        public UserOrderSaveCommandHandler(IOrderService orderService, IOrderDtoMapper orderDtoMapper)
            : base(orderService, orderDtoMapper)
        {
            _orderService = orderService;
        }
        public virtual async Task<OrderDto> Handle(UserOrderSaveCommand command, CancellationToken cancellationToken)
        {
            // The lookup keys on application id, order id and customer id together, so the save
            // runs only when the order is found under that customer.
            if ((await _orderService.FindByUserAsync(command.ApplicationId, command.Id, command.CustomerId)) != null)
            {
                return await base.Handle(command, cancellationToken);
            }

            // With no match the request returns null instead of saving or throwing.
            return null;
        }
    }
}
