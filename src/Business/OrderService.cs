/*
 * Stores and looks up order groups, giving them ids and linking each child to its order and form
 * before saving. Every read returns a JSON copy from the store, so callers edit detached objects
 * and must pass them back to a save for a change to stick. SaveOrderPaymentsAsync runs that find,
 * edit and save cycle itself. A cart is an order group stored as a CartModel and found by
 * customer.
 */
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Business
{
    public interface IOrderService
    {
        Task<IOrderGroup> SaveOrderDetailAsync(Guid applicationId, OrderGroup order, string? actor);
        Task<IOrderGroup?> FindAsync(Guid applicationId, OrderId id);
        Task<IOrderGroup?> FindAsync(Guid applicationId, string orderNumber);
        Task<IOrderGroup?> FindByUserAsync(Guid applicationId, Guid id, string customerId);
        Task<IOrderGroup> SaveAsync(Guid applicationId, IOrderGroup order, bool saveDetails, string? actor);
        Task<IEnumerable<IOrderGroup>> SaveAsync(Guid applicationId, IEnumerable<IOrderGroup> orders, bool saveDetails, string? actor);
        Task<IEnumerable<IPayment>> SaveOrderPaymentsAsync(Guid applicationId, OrderId orderId, OrderFormId orderFormId, IEnumerable<IPayment> payments, string? actor);

        /// <summary>
        /// The cart of that customer, or a new one with one form that is kept once it is saved.
        /// </summary>
        Task<CartModel> GetCartAsync(Guid applicationId, string customerId);
    }

    public class OrderService : IOrderService
    {
        /// <summary>
        /// The store copies on every read and write, so nothing this class returns stays linked to
        /// stored state.
        /// </summary>
        private readonly InMemoryStore<OrderGroup> _orders;

        public OrderService(InMemoryStore<OrderGroup> orders)
        {
            _orders = orders;
        }

        /// <summary>
        /// Gives the new order, forms, line items, payments and addresses an id, links each child
        /// to its order and form, and stores the order.
        /// </summary>
        public Task<IOrderGroup> SaveOrderDetailAsync(Guid applicationId, OrderGroup order, string? actor)
        {
            // Ids and the application id are written onto the caller's own objects, so the
            // caller's graph gains them too. NewIfEmpty keeps ids that already exist, so saving an
            // order again replaces it rather than adding a second one.
            order.ApplicationId = applicationId;
            order.Id = NewIfEmpty(order.Id);
            foreach (var address in order.Addresses ?? [])
            {
                address.ApplicationId = applicationId;
                address.OrderId = order.Id;
                address.OrderAddressId = NewIfEmpty(address.OrderAddressId);
            }

            foreach (var form in order.OrderForms ?? [])
            {
                form.ApplicationId = applicationId;
                form.OrderId = order.Id;
                // The form id must be settled before its children copy it; otherwise new line
                // items and payments would get an empty OrderFormId.
                form.OrderFormId = NewIfEmpty(form.OrderFormId);
                foreach (var lineItem in form.LineItems ?? [])
                {
                    lineItem.ApplicationId = applicationId;
                    lineItem.OrderId = order.Id;
                    lineItem.OrderFormId = form.OrderFormId;
                    lineItem.LineItemId = NewIfEmpty(lineItem.LineItemId);
                }

                foreach (var payment in form.Payments ?? [])
                {
                    payment.ApplicationId = applicationId;
                    payment.OrderId = order.Id;
                    payment.OrderFormId = form.OrderFormId;
                    payment.PaymentId = NewIfEmpty(payment.PaymentId);
                }
            }

            // Save keys the order by its id and returns a fresh copy, which is what callers
            // receive.
            return Task.FromResult<IOrderGroup>(_orders.Save(order.Id, order));
        }

        public Task<IOrderGroup?> FindAsync(Guid applicationId, OrderId id)
        {
            return Task.FromResult<IOrderGroup?>(_orders.Find(x => x.ApplicationId == applicationId && x.Id == id.Value));
        }

        public Task<IOrderGroup?> FindAsync(Guid applicationId, string orderNumber)
        {
            return Task.FromResult<IOrderGroup?>(_orders.Find(x => x.ApplicationId == applicationId && x.OrderNumber == orderNumber));
        }

        public Task<IOrderGroup?> FindByUserAsync(Guid applicationId, Guid id, string customerId)
        {
            return Task.FromResult<IOrderGroup?>(_orders.Find(x => x.ApplicationId == applicationId && x.Id == id && x.CustomerId == customerId));
        }

        public Task<IOrderGroup> SaveAsync(Guid applicationId, IOrderGroup order, bool saveDetails, string? actor)
        {
            // The cast throws InvalidCastException for an IOrderGroup that is not an OrderGroup.
            // Without details, nothing is stamped and the order is stored under its current Id as
            // it stands.
            return saveDetails
                ? SaveOrderDetailAsync(applicationId, (OrderGroup)order, actor)
                : Task.FromResult<IOrderGroup>(_orders.Save(order.Id, (OrderGroup)order));
        }

        public async Task<IEnumerable<IOrderGroup>> SaveAsync(Guid applicationId, IEnumerable<IOrderGroup> orders, bool saveDetails, string? actor)
        {
            var saved = new List<IOrderGroup>();
            // Orders are saved one at a time, so a failure stops the loop with the earlier orders
            // already stored.
            foreach (var order in orders)
                saved.Add(await SaveAsync(applicationId, order, saveDetails, actor));
            return saved;
        }

        /// <summary>
        /// Adds the payments to the order's form, replacing those with the same PaymentId, and
        /// answers with them as saved.
        /// </summary>
        public async Task<IEnumerable<IPayment>> SaveOrderPaymentsAsync(Guid applicationId, OrderId orderId, OrderFormId orderFormId, IEnumerable<IPayment> payments, string? actor)
        {
            // This is a copy from the store; nothing is stored until the detail save below.
            var order = await FindAsync(applicationId, orderId) as OrderGroup ?? throw new ArgumentException("OrderNotFound");
            var form = order.OrderForms?.Find(x => x.OrderFormId == orderFormId.Value) ?? throw new ArgumentException("OrderFormNotFound");
            // The foreach cast makes any payment that is not an OrderPayment throw
            // InvalidCastException. A payment with a new PaymentId is appended, and one matching a
            // stored payment replaces it whole.
            foreach (OrderPayment payment in payments)
                (form.Payments ??= []).ReplaceOrAdd(payment, x => x.PaymentId == payment.PaymentId);

            var saved = (OrderGroup)await SaveOrderDetailAsync(applicationId, order, actor);
            // The ids are read after the save because the detail save gives new ids to these same
            // payment objects. If they were read earlier, a payment sent with an empty id would be
            // missing from the answer.
            var ids = payments.Select(x => x.PaymentId).ToList();
            return saved.OrderForms.First(x => x.OrderFormId == orderFormId.Value).Payments.Where(x => ids.Contains(x.PaymentId)).ToList();
        }

        public Task<CartModel> GetCartAsync(Guid applicationId, string customerId)
        {
            // The type test works because the store copies by runtime type: a cart saved as a
            // CartModel comes back as one, and the customer's ordinary orders are skipped.
            var cart = _orders.Find(x => x is CartModel && x.ApplicationId == applicationId && x.CustomerId == customerId) as CartModel;
            // A new cart is not stored here. Its Id stays Guid.Empty until a detail save gives it
            // one.
            return Task.FromResult(cart ?? new CartModel
            {
                ApplicationId = applicationId,
                CustomerId = customerId,
                OrderForms = [new OrderForm { LineItems = [], Payments = [] }]
            });
        }

        private static Guid NewIfEmpty(Guid id)
        {
            return id == Guid.Empty ? Guid.NewGuid() : id;
        }
    }
}
