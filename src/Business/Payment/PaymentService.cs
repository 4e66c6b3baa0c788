/*
 * Changes the status of stored payments, finding each one by searching every order group of the
 * application for its PaymentId. Each change is made on a copy of the containing order and written
 * back by saving the whole order. The single-payment overload goes through the batch overload and
 * treats a missing payment as an error.
 */
using GALREVAN.OrderService.Entities.Enums;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Business.Payment
{
    public class OrderPaymentPatchUpdateModel
    {
        public Guid PaymentId { get; set; }
        public PaymentStatusEnum StatusEnumObj { get; set; }
    }

    public interface IPaymentService
    {
        Task<IPayment> PatchUpdateAsync(Guid applicationId, OrderPaymentPatchUpdateModel model, string? actor);
        Task<IEnumerable<IPayment>> PatchUpdateAsync(Guid applicationId, IEnumerable<OrderPaymentPatchUpdateModel> models, bool throwIfNotFound, string? actor);
    }

    public class PaymentService : IPaymentService
    {
        private readonly InMemoryStore<OrderGroup> _orders;

        public PaymentService(InMemoryStore<OrderGroup> orders)
        {
            _orders = orders;
        }

        public async Task<IPayment> PatchUpdateAsync(Guid applicationId, OrderPaymentPatchUpdateModel model, string? actor)
        {
            // Single holds here because a missing payment throws rather than being skipped.
            return (await PatchUpdateAsync(applicationId, [model], true, actor)).Single();
        }

        /// <summary>
        /// Sets the status of each stored payment and saves its order; a payment that isn't found
        /// throws PaymentNotFound, or is left out of the result.
        /// </summary>
        public Task<IEnumerable<IPayment>> PatchUpdateAsync(Guid applicationId, IEnumerable<OrderPaymentPatchUpdateModel> models, bool throwIfNotFound, string? actor)
        {
            var updated = new List<IPayment>();
            foreach (var model in models)
            {
                // The search runs again for each model, after the previous save. Two patches to
                // payments in the same order therefore both persist, and for a repeated PaymentId
                // the later patch wins.
                var order = _orders.Find(x => x.ApplicationId == applicationId && Payments(x).Any(p => p.PaymentId == model.PaymentId));
                if (order is null)
                {
                    if (throwIfNotFound)
                        throw new ArgumentException("PaymentNotFound");
                    continue;
                }

                // First cannot fail, because the order was chosen for containing this PaymentId.
                var payment = Payments(order).First(p => p.PaymentId == model.PaymentId);
                payment.StatusEnumObj = model.StatusEnumObj;
                // This replaces the stored order with the edited copy. The payment added to the
                // result belongs to that copy and is detached from the store.
                _orders.Save(order.Id, order);
                updated.Add(payment);
            }

            return Task.FromResult<IEnumerable<IPayment>>(updated);
        }

        private static IEnumerable<OrderPayment> Payments(OrderGroup order)
        {
            return (order.OrderForms ?? []).SelectMany(x => x.Payments ?? []);
        }
    }
}
