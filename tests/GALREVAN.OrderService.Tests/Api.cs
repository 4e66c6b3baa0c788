/*
 * Test helper that runs the app in memory once for the whole test run and posts JSON to its
 * /{request} route. Post returns the status with the parsed body, or null for an empty body, and
 * SaveOrder builds a full order for the tests that need one. Since every test shares App and the
 * same services, tests keep apart through their own customer ids, actors or order numbers.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc.Testing;

namespace GALREVAN.OrderService.Tests;

/// <summary>
/// Posts JSON to the real start, as a caller would.
/// </summary>
public static class Api
{
    /// <summary>
    /// Static, so every test talks to the same app and its singleton state.
    /// </summary>
    private static readonly WebApplicationFactory<Program> Factory = new();
    private static readonly HttpClient Client = Factory.CreateClient();

    public static readonly Guid App = Guid.NewGuid();

    public static T Service<T>() where T : notnull => (T)Factory.Services.GetService(typeof(T))!;

    public static async Task<(HttpStatusCode Status, JsonNode? Body)> Post(string request, object body)
    {
        var response = await Client.PostAsJsonAsync("/" + request, body);
        var text = await response.Content.ReadAsStringAsync();
        // A 404 from the route has an empty body, which would not parse as JSON.
        return (response.StatusCode, text.Length == 0 ? null : JsonNode.Parse(text));
    }

    /// <summary>
    /// Saves an order of that customer with two addresses and two forms, each with line items and
    /// a payment, and answers with the saved order.
    /// </summary>
    public static async Task<JsonNode> SaveOrder(string customerId, string orderNumber = null)
    {
        var (status, body) = await Post("OrderSaveCommand", new
        {
            ApplicationId = App, Actor = "clerk", Name = "Order", OrderNumber = orderNumber, CustomerId = customerId,
            Addresses = new[] { new { Name = "home", Line1 = "1 Main St" }, new { Name = "work", Line1 = "2 Side St" } },
            OrderForms = new[]
            {
                new
                {
                    // Each payment gets a fresh transaction id, so no two saved orders share one.
                    Name = "F1", Total = 300m,
                    LineItems = new[] { new { ItemId = "SKU1", Quantity = 2.0 }, new { ItemId = "SKU2", Quantity = 1.0 } },
                    Payments = new[] { new { Amount = 300f, TransactionId = "T-" + Guid.NewGuid() } }
                },
                new
                {
                    Name = "F2", Total = 50m,
                    LineItems = new[] { new { ItemId = "SKU3", Quantity = 5.0 } },
                    Payments = new[] { new { Amount = 50f, TransactionId = "T-" + Guid.NewGuid() } }
                }
            }
        });
        Assert.Equal(HttpStatusCode.OK, status);
        return body!;
    }
}
