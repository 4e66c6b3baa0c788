/*
 * Keeps payment transaction-control records and per-period summaries in two in-memory
 * repositories. It rolls the records of one period and type up into that period's counts and
 * amounts. Both repositories stamp the application id on save, filter by it on every read and
 * return copies. TransactionControlImportExport only reads records and writes the period, so its
 * summary reflects whatever records were saved before it runs.
 */
using GALREVAN.OrderService.Entities;
using GALREVAN.OrderService.Entities.Enums;

namespace GALREVAN.OrderService.Business.Payment
{
    public interface IPaymentTransactionControlRepository
    {
        /// <summary>
        /// Prefix of the transaction id from which a record's id is derived.
        /// </summary>
        const string PrefixGenerateId = "PaymentTransactionControl_";

        Task<PaymentTransactionControl?> FindAsync(Guid applicationId, Guid id);
        Task<IEnumerable<PaymentTransactionControl>> FindByPeriodAsync(Guid applicationId, Guid transactionControlPeriodId, string typeTransactionControl);
        Task<PaymentTransactionControl> SaveAsync(Guid applicationId, PaymentTransactionControl entity);
    }

    public interface ITransactionControlPeriodRepository
    {
        Task<TransactionControlPeriod?> FindAsync(Guid applicationId, Guid id);
        Task<TransactionControlPeriod> SaveAsync(Guid applicationId, TransactionControlPeriod entity);
    }

    public interface ITransactionControlImportExport
    {
        Task UpdatePaymentTransactionControlByPeriodId(Guid applicationId, Guid transactionControlPeriodId, string typeTransactionControl);
    }

    public class PaymentTransactionControlRepository : InMemoryStore<PaymentTransactionControl>, IPaymentTransactionControlRepository
    {
        public Task<PaymentTransactionControl?> FindAsync(Guid applicationId, Guid id)
        {
            return Task.FromResult(Find(x => x.ApplicationId == applicationId && x.Id == id));
        }

        public Task<IEnumerable<PaymentTransactionControl>> FindByPeriodAsync(Guid applicationId, Guid transactionControlPeriodId, string typeTransactionControl)
        {
            // The type match is an exact, case-sensitive string comparison.
            return Task.FromResult<IEnumerable<PaymentTransactionControl>>(Where(x => x.ApplicationId == applicationId &&
                x.TransactionControlPeriodId == transactionControlPeriodId && x.TypeTransactionControl == typeTransactionControl));
        }

        public Task<PaymentTransactionControl> SaveAsync(Guid applicationId, PaymentTransactionControl entity)
        {
            // The application id is stamped before Save copies the entity, so both the caller's
            // object and the stored copy carry it. The store is keyed by Id alone.
            entity.ApplicationId = applicationId;
            return Task.FromResult(Save(entity.Id, entity));
        }
    }

    public class TransactionControlPeriodRepository : InMemoryStore<TransactionControlPeriod>, ITransactionControlPeriodRepository
    {
        public Task<TransactionControlPeriod?> FindAsync(Guid applicationId, Guid id)
        {
            return Task.FromResult(Find(x => x.ApplicationId == applicationId && x.Id == id));
        }

        public Task<TransactionControlPeriod> SaveAsync(Guid applicationId, TransactionControlPeriod entity)
        {
            entity.ApplicationId = applicationId;
            return Task.FromResult(Save(entity.Id, entity));
        }
    }

    public class TransactionControlImportExport : ITransactionControlImportExport
    {
        private readonly IPaymentTransactionControlRepository _paymentTransactionControlRepository;
        private readonly ITransactionControlPeriodRepository _transactionControlPeriodRepository;

        public TransactionControlImportExport(IPaymentTransactionControlRepository paymentTransactionControlRepository,
            ITransactionControlPeriodRepository transactionControlPeriodRepository)
        {
            _paymentTransactionControlRepository = paymentTransactionControlRepository;
            _transactionControlPeriodRepository = transactionControlPeriodRepository;
        }

        /// <summary>
        /// Writes into the period's record, created when missing, the count and amount of that
        /// period's records of that type, in all and of those Captured or Completed.
        /// </summary>
        public async Task UpdatePaymentTransactionControlByPeriodId(Guid applicationId, Guid transactionControlPeriodId, string typeTransactionControl)
        {
            var records = (await _paymentTransactionControlRepository.FindByPeriodAsync(applicationId, transactionControlPeriodId, typeTransactionControl)).ToList();
            // Pending and Authorized records count toward the overall totals only, not toward the
            // captured figures.
            var captured = records.Where(x => x.StatusEnumObj is PaymentStatusEnum.Captured or PaymentStatusEnum.Completed).ToList();

            // A missing period is started with the requested id, so the save below stores it where
            // the next FindAsync looks.
            var period = await _transactionControlPeriodRepository.FindAsync(applicationId, transactionControlPeriodId)
                         ?? new TransactionControlPeriod { Id = transactionControlPeriodId };
            // The period keeps the type of its latest roll-up, and a roll-up of another type for
            // the same period replaces every figure.
            period.TypeTransactionControl = typeTransactionControl;
            // Every figure is overwritten rather than added to, so rerunning over the same records
            // gives the same result. For example, records of 10 Captured, 20 Pending and 30
            // Completed give TransactionCount 3, TransactionAmount 60, CapturedCount 2 and
            // CapturedAmount 40. No records give zeros.
            period.TransactionCount = records.Count;
            period.TransactionAmount = records.Sum(x => x.Amount);
            period.CapturedCount = captured.Count;
            period.CapturedAmount = captured.Sum(x => x.Amount);
            await _transactionControlPeriodRepository.SaveAsync(applicationId, period);
        }
    }
}
