namespace GALREVAN.OrderService.Domain
{
    /// <summary>
    /// Shared base of the order requests: the application they run under and the caller.
    /// </summary>
    public class BaseOrderCommand
    {
        public Guid ApplicationId { get; set; }

        /// <summary>
        /// The caller, passed to every save; the cart requests take it as the customer.
        /// </summary>
        public string? Actor { get; set; }
    }
}
