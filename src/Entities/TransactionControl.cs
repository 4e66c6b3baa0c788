using GALREVAN.Framework.Entities;
using GALREVAN.OrderService.Entities.Enums;

namespace GALREVAN.OrderService.Entities
{
    /// <summary>
    /// One imported payment transaction; its Id derives from the transaction id (see
    /// IPayment.GetTransactionControlId).
    /// </summary>
    public class PaymentTransactionControl : BaseEntity
    {
        public Guid Id { get; set; }
        public Guid TransactionControlPeriodId { get; set; }
        public string TypeTransactionControl { get; set; }
        public decimal Amount { get; set; }
        public PaymentStatusEnum StatusEnumObj { get; set; }
    }

    /// <summary>
    /// The consolidation of one period's transaction-control records of one type.
    /// </summary>
    public class TransactionControlPeriod : BaseEntity
    {
        public Guid Id { get; set; }
        public string TypeTransactionControl { get; set; }
        public int TransactionCount { get; set; }
        public decimal TransactionAmount { get; set; }
        public int CapturedCount { get; set; }
        public decimal CapturedAmount { get; set; }
    }
}
