/*
 * Cart tests, each under a fresh actor so its cart starts empty and no other test touches it. They
 * show that a cart belongs to its actor, that added items are appended to the cart's first form in
 * the order sent, and that quantity changes and removals pick an item by lineItemId while the rest
 * keep their order.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace GALREVAN.OrderService.Tests;

public class CartTests
{
    /// <summary>
    /// Item ids of the first form's line items in order; the cart's items are read only from there.
    /// </summary>
    private static IEnumerable<string> ItemIds(JsonNode cart) =>
        cart["orderForms"]![0]!["lineItems"]!.AsArray().Select(x => (string)x!["itemId"]!);

    private static JsonNode LineItem(JsonNode cart, int index) => cart["orderForms"]![0]!["lineItems"]![index]!;

    /// <summary>
    /// Drops the status, so a failed call only shows up later, when the error body is read as a
    /// cart.
    /// </summary>
    private static async Task<JsonNode> Cart(string request, object body) => (await Api.Post(request, body)).Body!;

    /// <summary>
    /// A caller's cart holding the items A1, A2 and A3.
    /// </summary>
    private static async Task<JsonNode> CartWithThreeItems(string actor) =>
        await Cart("AddLineItemsToCartCommand", new
        {
            ApplicationId = Api.App, Actor = actor,
            LineItems = new[] { new { ItemId = "A1", Quantity = 1.0 }, new { ItemId = "A2", Quantity = 2.0 }, new { ItemId = "A3", Quantity = 0.0 } }
        });

    [Fact]
    public async Task AddLineItemToCart_StartsTheCallersCart_AndAddsToIt()
    {
        var actor = Guid.NewGuid().ToString();

        // The random OrderId here does not separate this item's cart from the next call's: both
        // are expected to share one id.
        var first = await Cart("AddLineItemToCartCommand", new { ApplicationId = Api.App, Actor = actor, ItemId = "A1", Quantity = 2.0, OrderId = Guid.NewGuid() });
        var cart = await Cart("AddLineItemToCartCommand", new { ApplicationId = Api.App, Actor = actor, ItemId = "A2", Quantity = 1.0 });
        // Another actor gets its own cart holding only B1.
        var other = await Cart("AddLineItemToCartCommand", new { ApplicationId = Api.App, Actor = actor + "-other", ItemId = "B1", Quantity = 1.0 });

        Assert.Equal(first["id"]!.GetValue<Guid>(), cart["id"]!.GetValue<Guid>());
        Assert.Equal(actor, (string)cart["customerId"]!);
        Assert.Equal(new[] { "A1", "A2" }, ItemIds(cart));
        // Each line item carries its cart's id and the actor as customer.
        Assert.Equal(cart["id"]!.GetValue<Guid>(), LineItem(cart, 0)["orderId"]!.GetValue<Guid>());
        Assert.Equal(actor, (string)LineItem(cart, 0)["customerId"]!);
        Assert.Equal(new[] { "B1" }, ItemIds(other));
    }

    [Fact]
    public async Task AddLineItemsToCart_AddsEachItem_WithAZeroQuantityPassing_AndRefusesANegativeOrMissingList()
    {
        var cart = await CartWithThreeItems(Guid.NewGuid().ToString());

        Assert.Equal(new[] { "A1", "A2", "A3" }, ItemIds(cart));
        // Three distinct lineItemIds, one per added item.
        Assert.Equal(3, cart["orderForms"]![0]!["lineItems"]!.AsArray().Select(x => x!["lineItemId"]!.GetValue<Guid>()).Distinct().Count());

        // A negative quantity fails with this message, while the zero above passed; the test pins
        // the exact text.
        var (status, body) = await Api.Post("AddLineItemsToCartCommand", new { ApplicationId = Api.App, Actor = "u", LineItems = new[] { new { ItemId = "A1", Quantity = -1.0 } } });
        Assert.Equal((HttpStatusCode.BadRequest, "'Line Items' must be equal to '0'."), (status, (string)body![0]!));
        (status, body) = await Api.Post("AddLineItemsToCartCommand", new { ApplicationId = Api.App, Actor = "u" });
        // With the list left out, the not-empty rule fails.
        Assert.Equal((HttpStatusCode.BadRequest, "'Line Items' must not be empty."), (status, (string)body![0]!));
    }

    [Fact]
    public async Task LineItemCartQuantitySave_SetsTheQuantity_AndRefusesAnUnknownLineItem()
    {
        var actor = Guid.NewGuid().ToString();
        // The line item of A2, at index 1.
        var lineItemId = LineItem(await CartWithThreeItems(actor), 1)["lineItemId"];

        var cart = await Cart("LineItemCartQuantitySaveCommand", new { ApplicationId = Api.App, Actor = actor, LineItemId = lineItemId, Quantity = 7.0 });
        // The edited item keeps its place at index 1.
        Assert.Equal(7.0, (double)LineItem(cart, 1)["quantity"]!);

        var (status, body) = await Api.Post("LineItemCartQuantitySaveCommand", new { ApplicationId = Api.App, Actor = actor, LineItemId = Guid.NewGuid(), Quantity = 1.0 });
        Assert.Equal(HttpStatusCode.BadRequest, status);
        // The handler's ArgumentException message comes back as the body's first string.
        Assert.Equal("LineItemNotFound", (string)body![0]!);
    }

    [Fact]
    public async Task RemoveLineItemCart_RemovesThatItem()
    {
        var actor = Guid.NewGuid().ToString();
        var lineItemId = LineItem(await CartWithThreeItems(actor), 1)["lineItemId"];

        var cart = await Cart("RemoveLineItemCartCommand", new { ApplicationId = Api.App, Actor = actor, LineItemId = lineItemId });

        // Only A2 goes; the others keep their order.
        Assert.Equal(new[] { "A1", "A3" }, ItemIds(cart));
    }

    [Fact]
    public async Task RemoveLineItemsCart_RemovesThoseItems()
    {
        var actor = Guid.NewGuid().ToString();
        var full = await CartWithThreeItems(actor);

        var cart = await Cart("RemoveLineItemsCartCommand", new
        {
            ApplicationId = Api.App, Actor = actor, LineItemIds = new[] { LineItem(full, 0)["lineItemId"], LineItem(full, 2)["lineItemId"] }
        });

        Assert.Equal(new[] { "A2" }, ItemIds(cart));
    }
}
