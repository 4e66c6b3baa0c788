/*
 * Handles a command that changes the status of several order payments. It patches the payments,
 * then reloads, recalculates and saves each order they belong to. After that it marks the matching
 * payment transaction-control records as Completed and refreshes the transaction-control period
 * consolidation. It returns the patched payments mapped to DTOs. The steps run in sequence, and
 * each step uses the results of the one before it.
 */
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Business.Payment;
using GALREVAN.OrderService.Entities;
using GALREVAN.OrderService.Entities.Enums;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Domain;

public class OrderPaymentsSaveStatusCommandHandler : IRequestHandler<OrderPaymentsSaveStatusCommand, IEnumerable<OrderPaymentDto>>
{
    private readonly IPaymentService _paymentService;
    private readonly IOrderService _orderService;
    private readonly IPaymentTransactionControlRepository _paymentTransactionControlRepository;
    private readonly ITransactionControlPeriodRepository _transactionControlPeriodRepository;
    private readonly ITransactionControlImportExport _transactionControlImportExport;
    private readonly IOrderCalculator _orderCalculator;
    /// <summary>
    /// All collaborators come from the constructor and are not changed after it.
    /// </summary>
    private readonly IOrderDtoMapper _orderDtoMapper;

    public OrderPaymentsSaveStatusCommandHandler(
        IPaymentService paymentService,
        IOrderService orderService,
        IPaymentTransactionControlRepository paymentTransactionControlRepository,
        ITransactionControlPeriodRepository transactionControlPeriodRepository,
        ITransactionControlImportExport transactionControlImportExport,
        IOrderCalculator orderCalculator,
        IOrderDtoMapper orderDtoMapper
    )
    {
        _paymentService = paymentService;
        _orderService = orderService;
        _paymentTransactionControlRepository = paymentTransactionControlRepository;
        _transactionControlPeriodRepository = transactionControlPeriodRepository;
        _transactionControlImportExport = transactionControlImportExport;
        _orderCalculator = orderCalculator;
        _orderDtoMapper = orderDtoMapper;
    }

    /// <summary>
    /// The orders are saved before any transaction-control work starts. If that later work throws,
    /// the exception reaches the caller, but the order changes are already saved.
    /// </summary>
    public virtual async Task<IEnumerable<OrderPaymentDto>> Handle(OrderPaymentsSaveStatusCommand command, CancellationToken cancellationToken)
    {
        // Each patch model carries only the payment id and its new status. The validator requires
        // Payments to be non-null.
        var request = command.Payments.Select(x => new OrderPaymentPatchUpdateModel() { PaymentId = x.PaymentId, StatusEnumObj = x.StatusEnumObj });
        var updatedPayments = await _paymentService.PatchUpdateAsync(command.ApplicationId, request, false, command.Actor);

        var orders = new List<IOrderGroup>();
        // This loop runs over the payments returned by the patch, not over the command's list. A
        // payment missing from the result leaves its order untouched.
        foreach (var payment in updatedPayments)
        {
            // The order id is cast to the OrderId type. Orders that cannot be found are skipped,
            // so they are neither recalculated nor saved.
            var order = await _orderService.FindAsync(command.ApplicationId, (OrderId)payment.OrderId!);
            if (order != null)
            {
                await _orderCalculator.RecalculateOrderCompleted(order);
                orders.Add(order);
            }
        }

        // All collected orders are saved in one call, even when the list is empty.
        await _orderService.SaveAsync(command.ApplicationId, orders, true, command.Actor);

        // Buscar e alterar status da transaction control
        try
        {
            // Buscar entidade table payment do documento importado
            foreach (var item in updatedPayments)
            {
                // Only payments whose patched status is Completed update their transaction-control
                // record. The record id comes from the payment itself.
                if (item.StatusEnumObj == PaymentStatusEnum.Completed)
                {
                    var transactionControlEntity = await _paymentTransactionControlRepository.FindAsync(command.ApplicationId, item.GetTransactionControlId());
                    if (transactionControlEntity != null)
                    {
                        transactionControlEntity.StatusEnumObj = PaymentStatusEnum.Completed;
                        await _paymentTransactionControlRepository.SaveAsync(command.ApplicationId, transactionControlEntity);
                    }
                }
            }

            // This second pass works on the command's input, not on the patch result. It covers
            // payments tied to a transaction-control period.
            foreach (var payment in command.Payments)
            {
                // Three things qualify a payment: a period id, a Completed status and a non-blank
                // transaction id. Every qualifying payment then has its period consolidated by the
                // import/export service, whether or not the patch returned it.
                if (payment.TransactionControlPeriodId != null &&
                    payment.StatusEnumObj == PaymentStatusEnum.Completed &&
                    !string.IsNullOrWhiteSpace(payment.TransactionId))
                {
                    var orderPayment = updatedPayments.FirstOrDefault(x => x.PaymentId == payment.PaymentId);
                    // The lookup id is built from the repository prefix joined with the
                    // transaction id.
                    var paymentTransactionControlId = Framework.Common.GuidUtils.GenerateGuidFromString(IPaymentTransactionControlRepository.PrefixGenerateId + payment.TransactionId);

                    // Only payments absent from the patch result are marked Completed here.
                    // Payments the patch returned were handled by the first loop.
                    if (orderPayment == null)
                    {
                        var transactionControlEntity = await _paymentTransactionControlRepository.FindAsync(command.ApplicationId, paymentTransactionControlId);
                        if (transactionControlEntity != null)
                        {
                            transactionControlEntity.StatusEnumObj = PaymentStatusEnum.Completed;
                            await _paymentTransactionControlRepository.SaveAsync(command.ApplicationId, transactionControlEntity);
                        }
                    }

                    // Buscar arquivo TransactionControl e gravar consolidação em Table: TransactionControlPeriod
                    await _transactionControlImportExport.UpdatePaymentTransactionControlByPeriodId(command.ApplicationId, payment.TransactionControlPeriodId!.Value, payment.TypeTransactionControl!);
                }
            }
        }
        catch (Exception)
        {
            throw;
        }

        // The as-cast turns any payment that is not an OrderPayment into null. The mapper overload
        // accepts nullable items.
        return await _orderDtoMapper.MappingResponseOrderPaymentToDto(updatedPayments.Select(x => x as OrderPayment));
    }
}
