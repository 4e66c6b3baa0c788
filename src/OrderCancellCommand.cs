/*
 * Cancel request that names an order by Id and is answered with an OrderDto.
 */
using MediatR;
using System;

namespace GALREVAN.OrderService.Domain
{
    public class OrderCancellCommand : BaseOrderCommand, IRequest<OrderDto>
    {
        public Guid Id { get; set; }
    }
}
