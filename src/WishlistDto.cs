/*
 * Wishlist type with the same shape as OrderDto; it adds no members.
 */
namespace GALREVAN.OrderService.Domain
{
    public class WishlistDto : OrderDto { }
}
