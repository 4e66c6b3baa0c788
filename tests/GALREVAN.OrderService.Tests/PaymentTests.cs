/*
 * Exercises the order-service payment commands end to end through Api.Post, plus two status
 * handlers built directly against a repository that always fails. Each test creates an order with
 * Api.SaveOrder and reads payment IDs from the returned JSON. It then checks the command responses
 * and the order reloaded through GetOrderQuery. Some tests also read back transaction-control
 * records and period consolidations from the repositories. PutRecord seeds those records under IDs
 * derived from the transaction ID, so later lookups must rebuild the ID from the same prefix.
 */
using System.Net;
using System.Text.Json.Nodes;
using GALREVAN.Framework.Common;
using GALREVAN.OrderService.Business.Payment;
using GALREVAN.OrderService.Domain;
using GALREVAN.OrderService.Entities;
using GALREVAN.OrderService.Entities.Enums;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.OrderService.Tests;

public class PaymentTests
{
    /// <summary>
    /// Returns the first payment of the given order form; a missing node surfaces as a
    /// NullReferenceException, because the null-forgiving operators only silence warnings.
    /// </summary>
    private static JsonNode Payment(JsonNode order, int form) => order["orderForms"]![form]!["payments"]![0]!;

    /// <summary>
    /// Reloads the order by its id, so assertions see stored state rather than a command's own
    /// response.
    /// </summary>
    private static async Task<JsonNode> Get(JsonNode order) =>
        (await Api.Post("GetOrderQuery", new { ApplicationId = Api.App, OrderId = order["id"]!.GetValue<Guid>() })).Body!;

    private static async Task<PaymentTransactionControl> PutRecord(string transactionId, Guid period, string type, decimal amount, PaymentStatusEnum status)
    {
        // The ID is deterministic, so one transaction ID always maps to one record; the capture
        // and completion tests rebuild it the same way to find the record again.
        var id = GuidUtils.GenerateGuidFromString(IPaymentTransactionControlRepository.PrefixGenerateId + transactionId);
        return await Api.Service<IPaymentTransactionControlRepository>().SaveAsync(Api.App, new PaymentTransactionControl
        {
            Id = id, TransactionControlPeriodId = period, TypeTransactionControl = type, Amount = amount, StatusEnumObj = status
        });
    }

    /// <summary>
    /// A transaction-control store that can't be reached.
    /// </summary>
    private class UnreachableRepository : IPaymentTransactionControlRepository
    {
        /// <summary>
        /// Every member throws IOException, so a handler given this repository fails as soon as it
        /// touches transaction control.
        /// </summary>
        public Task<PaymentTransactionControl?> FindAsync(Guid applicationId, Guid id) => throw new IOException("unreachable");

        public Task<IEnumerable<PaymentTransactionControl>> FindByPeriodAsync(Guid applicationId, Guid transactionControlPeriodId, string typeTransactionControl) =>
            throw new IOException("unreachable");

        public Task<PaymentTransactionControl> SaveAsync(Guid applicationId, PaymentTransactionControl entity) => throw new IOException("unreachable");
    }

    [Fact]
    public async Task OrderPaymentSave_AddsOrReplacesThePaymentOfTheForm()
    {
        var order = await Api.SaveOrder("cust-pay");
        // The test works on the second order form, index 1.
        var form = order["orderForms"]![1]!;

        var (status, added) = await Api.Post("OrderPaymentSaveCommand", new
        {
            ApplicationId = Api.App, OrderId = order["id"], OrderFormId = form["orderFormId"], Amount = 123456.78m,
            TransactionId = "T-added", StatusEnumObj = "Authorized"
        });
        Assert.Equal(HttpStatusCode.OK, status);
        Assert.NotEqual(Guid.Empty, added!["paymentId"]!.GetValue<Guid>());
        Assert.Equal(123456.78m, added["amount"]!.GetValue<decimal>());
        Assert.Equal("Authorized", (string)added["statusEnumObj"]!);

        // Passing the existing payment's PaymentId makes this save replace that payment instead of
        // appending another.
        var (_, replaced) = await Api.Post("OrderPaymentSaveCommand", new
        {
            ApplicationId = Api.App, OrderId = order["id"], OrderFormId = form["orderFormId"],
            PaymentId = Payment(order, 1)["paymentId"], Amount = 75f, Description = "replaced"
        });
        Assert.Equal("replaced", (string)replaced!["description"]!);
        var payments = (await Get(order))["orderForms"]![1]!["payments"]!.AsArray();
        // The replaced payment keeps its slot with amount 75 and the added one follows it, so a
        // replacement does not reorder the form's payments.
        Assert.Equal(new[] { 75m, 123456.78m }, payments.Select(x => x!["amount"]!.GetValue<decimal>()));

        (status, _) = await Api.Post("OrderPaymentSaveCommand", new { ApplicationId = Api.App, OrderId = Guid.NewGuid(), OrderFormId = form["orderFormId"] });
        // A save that names an order that does not exist is refused with BadRequest.
        Assert.Equal(HttpStatusCode.BadRequest, status);
    }

    [Fact]
    public async Task OrderPaymentSaveStatus_Captures_RecalculatesTheOrder_AndConsolidatesThePeriod()
    {
        var order = await Api.SaveOrder("cust-capture");
        var transactionId = (string)Payment(order, 0)["transactionId"]!;
        var period = Guid.NewGuid();
        // Four records share one period: this payment pending at 300, a completed card record at
        // 20, an authorized card record at 5, and a cash record at 999 that is outside the "card"
        // type.
        await PutRecord(transactionId, period, "card", 300, PaymentStatusEnum.Pending);
        await PutRecord("T-done", period, "card", 20, PaymentStatusEnum.Completed);
        await PutRecord("T-open", period, "card", 5, PaymentStatusEnum.Authorized);
        await PutRecord("T-other-type", period, "cash", 999, PaymentStatusEnum.Captured);

        var (status, payment) = await Api.Post("OrderPaymentSaveStatusCommand", new
        {
            ApplicationId = Api.App, PaymentId = Payment(order, 0)["paymentId"], StatusEnumObj = "Captured",
            TransactionControlPeriodId = period, TransactionId = transactionId, TypeTransactionControl = "card"
        });
        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal("Captured", (string)payment!["statusEnumObj"]!);

        var saved = await Get(order);
        // The capture is counted only on the form that owns the payment: 300 on form 0 and 0 on
        // form 1.
        Assert.Equal(300m, saved["orderForms"]![0]!["capturedPaymentTotal"]!.GetValue<decimal>());
        Assert.Equal(0m, saved["orderForms"]![1]!["capturedPaymentTotal"]!.GetValue<decimal>());
        // Capturing one payment must not move the whole order to Completed.
        Assert.NotEqual("Completed", (string)saved["statusEnumObj"]!);

        var record = await Api.Service<IPaymentTransactionControlRepository>().FindAsync(Api.App,
            GuidUtils.GenerateGuidFromString(IPaymentTransactionControlRepository.PrefixGenerateId + transactionId));
        Assert.Equal(PaymentStatusEnum.Captured, record!.StatusEnumObj);
        var consolidation = await Api.Service<ITransactionControlPeriodRepository>().FindAsync(Api.App, period);
        // The consolidation counts only "card" records: 3 transactions totalling 300 + 20 + 5 =
        // 325. Two of them count as captured, totalling 300 + 20 = 320, so Completed counts as
        // captured while Authorized does not, and the cash record is left out.
        Assert.Equal((3, 325m, 2, 320m), (consolidation!.TransactionCount, consolidation.TransactionAmount,
            consolidation.CapturedCount, consolidation.CapturedAmount));
    }

    [Fact]
    public async Task OrderPaymentSaveStatus_RefusesAnUnknownPayment()
    {
        var (status, body) = await Api.Post("OrderPaymentSaveStatusCommand", new { ApplicationId = Api.App, PaymentId = Guid.NewGuid(), StatusEnumObj = "Captured" });

        Assert.Equal(HttpStatusCode.BadRequest, status);
        // The error body is a JSON array whose first element is the error code.
        Assert.Equal("PaymentNotFound", (string)body![0]!);
    }

    [Fact]
    public async Task OrderPaymentsSaveStatus_CompletesThePayments_AndLeavesUnknownOnesOut()
    {
        var order = await Api.SaveOrder("cust-complete");
        var transactionId = (string)Payment(order, 1)["transactionId"]!;
        await PutRecord(transactionId, Guid.NewGuid(), "card", 50, PaymentStatusEnum.Pending);

        // The third entry names an unknown payment, which tests that one bad entry does not sink
        // the batch.
        var (_, payments) = await Api.Post("OrderPaymentsSaveStatusCommand", new
        {
            ApplicationId = Api.App,
            Payments = new object[]
            {
                new { PaymentId = Payment(order, 0)["paymentId"], StatusEnumObj = "Completed" },
                new { PaymentId = Payment(order, 1)["paymentId"], StatusEnumObj = "Completed" },
                new { PaymentId = Guid.NewGuid(), StatusEnumObj = "Completed" }
            }
        });

        // Only the two known payments come back, so the unknown one is skipped silently rather
        // than reported.
        Assert.Equal(2, payments!.AsArray().Count);
        Assert.All(payments.AsArray(), x => Assert.Equal("Completed", (string)x!["statusEnumObj"]!));
        // Completing these payments also moves the order itself to Completed.
        Assert.Equal("Completed", (string)(await Get(order))["statusEnumObj"]!);
        var record = await Api.Service<IPaymentTransactionControlRepository>().FindAsync(Api.App,
            GuidUtils.GenerateGuidFromString(IPaymentTransactionControlRepository.PrefixGenerateId + transactionId));
        Assert.Equal(PaymentStatusEnum.Completed, record!.StatusEnumObj);
    }

    [Fact]
    public async Task PaymentStatusChanges_ReportAFailedTransactionControlUpdate()
    {
        var order = await Api.SaveOrder("cust-unreachable");
        var services = Api.Service<IServiceProvider>();
        var repository = new UnreachableRepository();
        // ActivatorUtilities resolves the other constructor arguments from the container and uses
        // the explicit repository for the transaction-control parameter.
        var single = ActivatorUtilities.CreateInstance<OrderPaymentSaveStatusCommandHandler>(services, repository);
        var batch = ActivatorUtilities.CreateInstance<OrderPaymentsSaveStatusCommandHandler>(services, repository);
        var capture = new OrderPaymentSaveStatusCommand { ApplicationId = Api.App, PaymentId = Payment(order, 0)["paymentId"]!.GetValue<Guid>(), StatusEnumObj = PaymentStatusEnum.Captured };

        // Both handlers must let the repository's IOException propagate instead of swallowing it
        // and reporting success.
        await Assert.ThrowsAsync<IOException>(() => single.Handle(capture, default));
        await Assert.ThrowsAsync<IOException>(() => batch.Handle(new OrderPaymentsSaveStatusCommand
        {
            ApplicationId = Api.App,
            Payments = [new OrderPaymentSaveStatusCommand { PaymentId = capture.PaymentId, StatusEnumObj = PaymentStatusEnum.Completed }]
        }, default));
    }
}
