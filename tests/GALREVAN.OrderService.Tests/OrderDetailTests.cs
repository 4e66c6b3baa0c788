/*
 * Tests for changing one part of a saved order: an address, a line item, a whole form, or its
 * status by cancelling. Each starts from Api.SaveOrder under its own customer id and reads the
 * result back through GetOrderQuery. A part sent with a known id replaces that part in place, one
 * sent without an id is appended with a new id, and an unknown order or form answers 400 with the
 * handler's message.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace GALREVAN.OrderService.Tests;

public class OrderDetailTests
{
    private static async Task<JsonNode> Get(JsonNode order) =>
        (await Api.Post("GetOrderQuery", new { ApplicationId = Api.App, OrderId = order["id"]!.GetValue<Guid>() })).Body!;

    [Fact]
    public async Task OrderAddressSave_AddsANewAddress_AndReplacesOneById()
    {
        var order = await Api.SaveOrder("cust-address");

        // Without OrderAddressId the address is added and gets a new id.
        var (_, added) = await Api.Post("OrderAddressSaveCommand", new { ApplicationId = Api.App, OrderId = order["id"], Name = "depot", Line1 = "9 Dock Rd" });
        Assert.NotEqual(Guid.Empty, added!["orderAddressId"]!.GetValue<Guid>());
        Assert.Equal("9 Dock Rd", (string)added["line1"]!);
        // The first address's id is sent, so it is replaced in place instead of added.
        await Api.Post("OrderAddressSaveCommand", new
        {
            ApplicationId = Api.App, OrderId = order["id"], OrderAddressId = order["addresses"]![0]!["orderAddressId"], Name = "home2"
        });

        var names = (await Get(order))["addresses"]!.AsArray().Select(x => (string)x!["name"]!);
        // The replaced address keeps the first position and the added one comes last.
        Assert.Equal(new[] { "home2", "work", "depot" }, names);
    }

    [Fact]
    public async Task OrderLineItemSave_AddsToTheForm_ReplacesById_AndRefusesAnUnknownForm()
    {
        var order = await Api.SaveOrder("cust-line");
        var form = order["orderForms"]![0]!;

        var (_, added) = await Api.Post("OrderLineItemSaveCommand", new { ApplicationId = Api.App, OrderId = order["id"], OrderFormId = form["orderFormId"], ItemId = "SKU9", Quantity = 3.0 });
        // The answer is the saved line item, linked to the form it was posted to.
        Assert.Equal(form["orderFormId"]!.GetValue<Guid>(), added!["orderFormId"]!.GetValue<Guid>());
        await Api.Post("OrderLineItemSaveCommand", new
        {
            ApplicationId = Api.App, OrderId = order["id"], OrderFormId = form["orderFormId"], LineItemId = form["lineItems"]![0]!["lineItemId"], ItemId = "SKU1", Quantity = 10.0
        });

        var lineItems = (await Get(order))["orderForms"]![0]!["lineItems"]!.AsArray();
        // SKU1 is replaced at index 0 with quantity 10, and SKU9 is appended after SKU2.
        Assert.Equal(new[] { ("SKU1", 10.0), ("SKU2", 1.0), ("SKU9", 3.0) }, lineItems.Select(x => ((string)x!["itemId"]!, (double)x["quantity"]!)));

        var (status, body) = await Api.Post("OrderLineItemSaveCommand", new { ApplicationId = Api.App, OrderId = order["id"], OrderFormId = Guid.NewGuid() });
        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Equal("OrderFormNotFound", (string)body![0]!);
    }

    [Fact]
    public async Task OrderFormSave_AddsTheFormWithItsDetails_AndItsStatusComesBack()
    {
        var order = await Api.SaveOrder("cust-form");

        var (_, form) = await Api.Post("OrderFormSaveCommand", new
        {
            ApplicationId = Api.App, OrderId = order["id"], Name = "F3", Total = 80m, StatusEnumObj = "Completed",
            LineItems = new[] { new { ItemId = "SKU7", Quantity = 4.0 } }, Payments = new[] { new { Amount = 80f } }
        });

        var formId = form!["orderFormId"]!.GetValue<Guid>();
        // The status sent as a name comes back as that name.
        Assert.Equal("Completed", (string)form["statusEnumObj"]!);
        // The line item and payment, posted without ids, carry the form's newly assigned id.
        Assert.Equal(formId, form["lineItems"]![0]!["orderFormId"]!.GetValue<Guid>());
        Assert.Equal(formId, form["payments"]![0]!["orderFormId"]!.GetValue<Guid>());
        // The new form comes after the two saved ones.
        Assert.Equal(new[] { "F1", "F2", "F3" }, (await Get(order))["orderForms"]!.AsArray().Select(x => (string)x!["name"]!));
    }

    [Fact]
    public async Task OrderCancell_CancelsTheOrder_AndRefusesAnUnknownOrder()
    {
        var order = await Api.SaveOrder("cust-cancel");

        await Api.Post("OrderCancellCommand", new { ApplicationId = Api.App, Id = order["id"] });
        Assert.Equal("Cancelled", (string)(await Get(order))["statusEnumObj"]!);

        var (status, body) = await Api.Post("OrderCancellCommand", new { ApplicationId = Api.App, Id = Guid.NewGuid() });
        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Equal("OrderNotFound", (string)body![0]!);
    }
}
