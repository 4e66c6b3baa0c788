/*
 * Status and transaction-type values for orders and payments. Each enum's default is its first
 * member, such as New or Pending.
 */
namespace GALREVAN.OrderService.Entities.Enums
{
    public enum OrderStatusEnum
    {
        New,
        InProgress,
        Completed,
        Cancelled
    }

    public enum PaymentStatusEnum
    {
        Pending,
        Authorized,
        Captured,
        Completed
    }

    public enum TransactionTypeEnum
    {
        Authorization,
        Capture,
        Sale
    }
}
