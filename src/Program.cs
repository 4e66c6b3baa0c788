/*
 * Starts the web app: MediatR handlers and FluentValidation validators come from the assembly of
 * OrderSaveCommand, the services are singletons, and one POST route turns a path segment naming a
 * request class into that request. The body is read as that class, sent through MediatR with
 * validation first, and the result or exception becomes the HTTP answer.
 */
using System.Text.Json.Serialization;
using FluentValidation;
using MediatR;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Business.Payment;
using GALREVAN.OrderService.Domain;

var builder = WebApplication.CreateBuilder(args);
var assembly = typeof(OrderSaveCommand).Assembly;

builder.Services.AddMediatR(cfg =>
{
    cfg.RegisterServicesFromAssembly(assembly);
    // The scan can't tell which request UserOrderSaveCommandHandler serves (it also serves
    // OrderSaveCommand through its base), so it is registered by hand below.
    cfg.TypeEvaluator = type => type != typeof(UserOrderSaveCommandHandler);
    cfg.AddOpenBehavior(typeof(ValidationBehavior<,>));
});
builder.Services.AddTransient<IRequestHandler<UserOrderSaveCommand, OrderDto>, UserOrderSaveCommandHandler>();
builder.Services.AddValidatorsFromAssembly(assembly);
builder.Services.AddSingleton<IOrderDtoMapper, OrderDtoMapper>();
builder.Services.AddSingleton<InMemoryStore<OrderGroup>>();
builder.Services.AddSingleton<IOrderService, OrderService>();
builder.Services.AddSingleton<IOrderCalculator, OrderCalculator>();
builder.Services.AddSingleton<IPaymentService, PaymentService>();
builder.Services.AddSingleton<IPaymentTransactionControlRepository, PaymentTransactionControlRepository>();
builder.Services.AddSingleton<ITransactionControlPeriodRepository, TransactionControlPeriodRepository>();
builder.Services.AddSingleton<ITransactionControlImportExport, TransactionControlImportExport>();
// Enums travel as their names, such as "Cancelled", both in and out.
builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.Converters.Add(new JsonStringEnumConverter()));

var app = builder.Build();

// Every request of the assembly by its class name: /OrderSaveCommand, /GetOrderQuery, ...
var requests = assembly.GetTypes()
    .Where(type => type.IsClass && !type.IsAbstract && typeof(IBaseRequest).IsAssignableFrom(type))
    .ToDictionary(type => type.Name);

// The lookup uses the dictionary's default ordinal comparer, so the path must match the class
// name's case exactly.
app.MapPost("/{request}", async (string request, HttpRequest httpRequest, ISender sender) =>
{
    if (!requests.TryGetValue(request, out var type))
        return Results.NotFound();

    try
    {
        var result = await sender.Send((await httpRequest.ReadFromJsonAsync(type))!);
        // A null result, such as a query for an unknown order, answers 404 with an empty body.
        return result is null ? Results.NotFound() : Results.Ok(result);
    }
    catch (ValidationException exception)
    {
        // Each failure message becomes one string of a JSON array; exception types other than
        // these two are not caught here.
        return Results.BadRequest(exception.Errors.Select(x => x.ErrorMessage));
    }
    catch (ArgumentException exception)
    {
        return Results.BadRequest(new[] { exception.Message });
    }
});

app.Run();
