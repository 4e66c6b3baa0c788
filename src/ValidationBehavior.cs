using FluentValidation;
using FluentValidation.Results;
using MediatR;

namespace GALREVAN.OrderService.Domain;

/// <summary>
/// Runs every validator of the request before its handler, and throws a ValidationException with
/// all their failures.
/// </summary>
public class ValidationBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse> where TRequest : notnull
{
    private readonly IEnumerable<IValidator<TRequest>> _validators;

    public ValidationBehavior(IEnumerable<IValidator<TRequest>> validators)
    {
        _validators = validators;
    }

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        var failures = new List<ValidationFailure>();
        foreach (var validator in _validators)
            failures.AddRange((await validator.ValidateAsync(request, cancellationToken)).Errors);

        if (failures.Count > 0)
            throw new ValidationException(failures);

        return await next();
    }
}
