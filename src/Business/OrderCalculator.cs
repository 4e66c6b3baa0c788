/*
 * Derives each order form's payment totals from its payments' statuses, then marks the whole order
 * Completed once captured money reaches the forms' totals. The order is changed in place, and the
 * Task is already finished when it is returned.
 */
using GALREVAN.OrderService.Entities.Enums;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Business
{
    public interface IOrderCalculator
    {
        Task RecalculateOrderCompleted(IOrderGroup order);
    }

    public class OrderCalculator : IOrderCalculator
    {
        /// <summary>
        /// Sums each form's authorized and captured payments; the order is Completed once the
        /// captured totals cover the forms' Total.
        /// </summary>
        public Task RecalculateOrderCompleted(IOrderGroup order)
        {
            // Null forms and null payment lists count as empty.
            var forms = order.OrderForms ?? [];
            foreach (var form in forms)
            {
                var payments = form.Payments ?? [];
                form.AuthorizedPaymentTotal = payments.Where(x => x.StatusEnumObj == PaymentStatusEnum.Authorized).Sum(x => x.Amount);
                form.CapturedPaymentTotal = payments
                    .Where(x => x.StatusEnumObj is PaymentStatusEnum.Captured or PaymentStatusEnum.Completed)
                    .Sum(x => x.Amount);
            }

            // The sums span all forms, not one form at a time. For example, Totals 100 and 50 with
            // captured 120 and 30 give 150 >= 150, so the order is Completed. With no forms both
            // sums are 0 and the order is marked Completed. A shortfall leaves the status as it
            // was, so this never moves it back.
            if (forms.Sum(x => x.CapturedPaymentTotal) >= forms.Sum(x => x.Total))
                order.StatusEnumObj = OrderStatusEnum.Completed;

            return Task.CompletedTask;
        }
    }
}
