/*
 * Changes one payment's status, recalculates and saves its order, then marks transaction-control
 * records Captured when capture applies. The payment update runs first because its result supplies
 * both the OrderId for the order lookup and a transaction-control id. A second path, taken only
 * when a period id is given, builds a control id from the command's TransactionId and then updates
 * records by period. The returned DTO is built from the patched payment, not from the saved order.
 */
using FluentValidation;
using MediatR;
using GALREVAN.Framework.Common;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Business.Payment;
using GALREVAN.OrderService.Entities;
using GALREVAN.OrderService.Entities.Enums;
using GALREVAN.OrderService.Entities.Interfaces;

namespace GALREVAN.OrderService.Domain;

public class OrderPaymentSaveStatusCommandHandler : IRequestHandler<OrderPaymentSaveStatusCommand, OrderPaymentDto>
{
    private readonly IPaymentService? _paymentService;
    private readonly IOrderService? _orderService;
    private readonly IPaymentTransactionControlRepository _paymentTransactionControlRepository;
    private readonly ITransactionControlPeriodRepository? _transactionControlPeriodRepository;
    private readonly ITransactionControlImportExport? _transactionControlImportExport;
    private readonly IOrderCalculator? _orderCalculator;
    private readonly IOrderDtoMapper? _orderDtoMapper;

    public OrderPaymentSaveStatusCommandHandler(IOrderDtoMapper? orderDtoMapper, IOrderService? orderService,
        IPaymentTransactionControlRepository paymentTransactionControlRepository,
        ITransactionControlPeriodRepository? transactionControlPeriodRepository,
        ITransactionControlImportExport? transactionControlImportExport, IOrderCalculator? orderCalculator,
        IPaymentService? paymentService)
    {
        _orderDtoMapper = orderDtoMapper;
        _orderService = orderService;
        _transactionControlPeriodRepository = transactionControlPeriodRepository;
        _transactionControlImportExport = transactionControlImportExport;
        _orderCalculator = orderCalculator;
        _paymentService = paymentService;
        _paymentTransactionControlRepository = paymentTransactionControlRepository;
    }

    public virtual async Task<OrderPaymentDto> Handle(OrderPaymentSaveStatusCommand command,
        CancellationToken cancellationToken)
    {
        // Only PaymentId and the requested status go into the patch; TransactionId and the period
        // fields are used only by the transaction-control steps.
        var orderPaymentPatchUpdateModel = new OrderPaymentPatchUpdateModel
        {
            PaymentId = command.PaymentId,
            StatusEnumObj = command.StatusEnumObj
        };
        
        var updatedPayment =
            await _paymentService!.PatchUpdateAsync(command.ApplicationId, orderPaymentPatchUpdateModel, command.Actor);

        // If no order is found, recalculation and the order save are skipped, but the
        // transaction-control steps still run.
        var order = await _orderService!.FindAsync(command.ApplicationId, (OrderId)updatedPayment.OrderId);
        if (order != null)
        {
            await _orderCalculator!.RecalculateOrderCompleted(order);
            await _orderService!.SaveAsync(order.ApplicationId, order, true, command.Actor);
        }

        // An exception in the transaction-control block reaches the caller; the payment and the
        // order stay saved.
        try
        {
            // Tests the status returned by the service, not the requested one; a missing control
            // record is skipped without error.
            if (updatedPayment.StatusEnumObj == PaymentStatusEnum.Captured)
            {
                var transactionControlId = updatedPayment.GetTransactionControlId();
                var transactionControlEntity = await _paymentTransactionControlRepository.FindAsync(command.ApplicationId, transactionControlId);
                if (transactionControlEntity is not null)
                {
                    transactionControlEntity.StatusEnumObj = PaymentStatusEnum.Captured;
                    await _paymentTransactionControlRepository.SaveAsync(command.ApplicationId, transactionControlEntity);
                }
            }
            
            // This path tests the requested status instead, and it also needs a period id and a
            // non-blank TransactionId.
            if (command.TransactionControlPeriodId.HasValue &&
                command.StatusEnumObj == PaymentStatusEnum.Captured && 
                !string.IsNullOrWhiteSpace(command.TransactionId))
            {
                // The id is computed from the repository's PrefixGenerateId joined to the
                // command's TransactionId.
                var transactionControlId =
                    GuidUtils.GenerateGuidFromString(IPaymentTransactionControlRepository.PrefixGenerateId +
                                                     command.TransactionId);

                // The record keyed by TransactionId is marked here only when the update returned
                // no payment or a payment with an empty id.
                if (updatedPayment is null || updatedPayment.PaymentId == Guid.Empty)
                {
                    var transactionControlEntity = await _paymentTransactionControlRepository.FindAsync(command.ApplicationId, transactionControlId);
                
                    if (transactionControlEntity is not null)
                    {
                        transactionControlEntity.StatusEnumObj = PaymentStatusEnum.Captured;
                        await _paymentTransactionControlRepository.SaveAsync(command.ApplicationId, transactionControlEntity);
                    }
                }

                // Runs whenever the outer condition holds, whether or not a record was marked
                // above; TypeTransactionControl is passed without a check, so a null value goes
                // through.
                await _transactionControlImportExport!.UpdatePaymentTransactionControlByPeriodId(command.ApplicationId, command.TransactionControlPeriodId.Value, command.TypeTransactionControl!);
            }
        }
        catch (Exception)
        {
            throw;
        }

        // A result that is not an OrderPayment is passed to the mapper as null.
        return await _orderDtoMapper!.MappingResponseOrderPaymentToDto(updatedPayment as OrderPayment)!;
    }
}
