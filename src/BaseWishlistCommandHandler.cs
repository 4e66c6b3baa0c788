/*
 * A base class for handlers that stores the injected IOrderService in a protected field for
 * subclasses.
 */
using GALREVAN.OrderService.Business;

namespace GALREVAN.OrderService.Domain
{
    public class BaseWishlistCommandHandler
    {
        protected readonly IOrderService _orderService;

        public BaseWishlistCommandHandler(IOrderService orderService)
        {
            _orderService = orderService;
        }
    }
}
