/*
 * End-to-end tests of whole orders: saving gives ids and links every detail to its order and form,
 * UserOrderSaveCommand changes only the customer's own order, GetOrderQuery finds by number before
 * id, and the IsSync commands set a flag on an order and all its details. Each test saves fresh
 * orders through Api.SaveOrder and checks the JSON the route answers with.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace GALREVAN.OrderService.Tests;

public class OrderTests
{
    /// <summary>
    /// Every detail that carries orderId and isSync: the addresses, each form, and each form's line
    /// items and payments.
    /// </summary>
    private static IEnumerable<JsonNode> Details(JsonNode order) =>
        order["addresses"]!.AsArray().Concat(order["orderForms"]!.AsArray()
            .SelectMany(form => new[] { form }.Concat(form["lineItems"]!.AsArray()).Concat(form["payments"]!.AsArray())))!;

    [Fact]
    public async Task OrderSave_GivesIdsAndLinksChildren()
    {
        var order = await Api.SaveOrder("cust-save", "PO-SAVE");

        var id = order["id"]!.GetValue<Guid>();
        Assert.NotEqual(Guid.Empty, id);
        Assert.Equal("PO-SAVE", (string)order["orderNumber"]!);
        Assert.Equal(new[] { "home", "work" }, order["addresses"]!.AsArray().Select(x => (string)x!["name"]!));
        var forms = order["orderForms"]!.AsArray();
        Assert.Equal(2, forms.Count);
        Assert.Equal(new[] { "SKU1", "SKU2" }, forms[0]!["lineItems"]!.AsArray().Select(x => (string)x!["itemId"]!));
        // The 50f sent as a payment amount reads back as the decimal 50.
        Assert.Equal(50m, forms[1]!["payments"]![0]!["amount"]!.GetValue<decimal>());
        // Each detail, forms included, points back to the order's id.
        Assert.All(Details(order), detail => Assert.Equal(id, detail["orderId"]!.GetValue<Guid>()));
        foreach (var form in forms)
        {
            var formId = form!["orderFormId"]!.GetValue<Guid>();
            Assert.NotEqual(Guid.Empty, formId);
            // Line items and payments point to their own form's id.
            Assert.All(form["lineItems"]!.AsArray().Concat(form["payments"]!.AsArray()),
                x => Assert.Equal(formId, x!["orderFormId"]!.GetValue<Guid>()));
        }
    }

    [Fact]
    public async Task UserOrderSave_SavesOnlyTheCustomersOwnOrder()
    {
        var id = (await Api.SaveOrder("cust-user"))["id"]!.GetValue<Guid>();

        // Another customer's id gives 404, which the route answers only for an unknown request
        // name or a null result.
        var (status, _) = await Api.Post("UserOrderSaveCommand", new { ApplicationId = Api.App, Id = id, CustomerId = "someone-else", Name = "Stolen" });
        Assert.Equal(HttpStatusCode.NotFound, status);
        var (_, order) = await Api.Post("GetOrderQuery", new { ApplicationId = Api.App, OrderId = id });
        // The order keeps its saved name.
        Assert.Equal("Order", (string)order!["name"]!);

        (status, order) = await Api.Post("UserOrderSaveCommand", new { ApplicationId = Api.App, Id = id, CustomerId = "cust-user", Name = "Renamed" });
        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal("Renamed", (string)order!["name"]!);
    }

    [Fact]
    public async Task GetOrder_ByNumberElseById_AndNotFound()
    {
        var id = (await Api.SaveOrder("cust-get", "PO-GET"))["id"]!.GetValue<Guid>();

        // A matching OrderNumber wins over an OrderId that matches nothing.
        var (_, byNumber) = await Api.Post("GetOrderQuery", new { ApplicationId = Api.App, OrderNumber = "PO-GET", OrderId = Guid.NewGuid() });
        Assert.Equal(id, byNumber!["id"]!.GetValue<Guid>());
        // A blank OrderNumber falls back to OrderId.
        var (_, byId) = await Api.Post("GetOrderQuery", new { ApplicationId = Api.App, OrderNumber = " ", OrderId = id });
        Assert.Equal(id, byId!["id"]!.GetValue<Guid>());
        var (status, _) = await Api.Post("GetOrderQuery", new { ApplicationId = Api.App, OrderId = Guid.NewGuid() });
        Assert.Equal(HttpStatusCode.NotFound, status);
    }

    [Fact]
    public async Task OrderUpdateIsSync_SetsTheFlagOnEveryDetail_AndRefusesAnUnknownOrder()
    {
        var id = (await Api.SaveOrder("cust-sync"))["id"]!.GetValue<Guid>();

        await Api.Post("OrderUpdateIsSyncCommand", new { ApplicationId = Api.App, Id = id, IsSync = true });
        var (_, order) = await Api.Post("GetOrderQuery", new { ApplicationId = Api.App, OrderId = id });
        Assert.True((bool)order!["isSync"]!);
        // The flag reaches each detail, not only the order.
        Assert.All(Details(order), detail => Assert.True((bool)detail["isSync"]!));

        var (status, body) = await Api.Post("OrderUpdateIsSyncCommand", new { ApplicationId = Api.App, Id = Guid.NewGuid(), IsSync = true });
        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Equal("OrderNotFound", (string)body![0]!);
    }

    [Fact]
    public async Task OrdersUpdateIsSync_SavesTheBatch_AndNothingWhenAnOrderIsUnknown()
    {
        var first = (await Api.SaveOrder("cust-batch"))["id"]!.GetValue<Guid>();
        var second = (await Api.SaveOrder("cust-batch"))["id"]!.GetValue<Guid>();

        var (status, _) = await Api.Post("OrdersUpdateIsSyncCommand", new
        {
            ApplicationId = Api.App, Orders = new[] { new { Id = first, IsSync = true }, new { Id = Guid.NewGuid(), IsSync = true } }
        });
        // One unknown id in the batch fails the whole request with 400.
        Assert.Equal(HttpStatusCode.BadRequest, status);
        var (_, unchanged) = await Api.Post("GetOrderQuery", new { ApplicationId = Api.App, OrderId = first });
        // isSync is still null or absent on the first order, so nothing of the batch was saved.
        Assert.Null(unchanged!["isSync"]);

        var (_, orders) = await Api.Post("OrdersUpdateIsSyncCommand", new
        {
            ApplicationId = Api.App, Orders = new[] { new { Id = first, IsSync = false }, new { Id = second, IsSync = false } }
        });
        // The answer lists the orders in the order they were sent.
        Assert.Equal(new[] { first, second }, orders!.AsArray().Select(x => x!["id"]!.GetValue<Guid>()));
        Assert.All(orders.AsArray().SelectMany(x => Details(x!)), detail => Assert.False((bool)detail["isSync"]!));
    }

    /// <summary>
    /// Bodies that miss required fields fail validation with 400, and only the first message is
    /// checked; the lowercase "quantity" key still binds, because the route reads JSON with
    /// case-insensitive web defaults.
    /// </summary>
    [Theory]
    [InlineData("RemoveLineItemsCartCommand", "{}", "'Line Item Ids' must not be empty.")]
    [InlineData("AddLineItemToCartCommand", "{\"quantity\":0}", "'Quantity' must be greater than '0'.")]
    public async Task FailingValidator_Answers400BeforeTheHandler(string request, string json, string message)
    {
        var (status, body) = await Api.Post(request, JsonNode.Parse(json)!);

        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Equal(message, (string)body![0]!);
    }
}
