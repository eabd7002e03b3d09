// Stand-in for the Robotico.Result package, which no registry here serves: written from the calls in
// BelvoNia.Model, with only the members it uses.
using System.Diagnostics.CodeAnalysis;
using Robotico.Result.Errors;

namespace Robotico.Result;

/// <summary>
/// Outcome of an operation without a value: success, or the <see cref="Errors.Error"/> it failed with.
/// </summary>
public sealed class Result
{
    private readonly Error? _error;

    private Result(Error? error) => _error = error;

    /// <summary>A successful outcome.</summary>
    public static Result Success() => new(null);

    /// <summary>A failed outcome carrying <paramref name="error"/>.</summary>
    public static Result Error(Error error) => new(error);

    /// <summary>A successful outcome carrying <paramref name="value"/>.</summary>
    public static Result<T> Success<T>(T value) => new(value, null);

    /// <summary>A failed outcome of a value-returning operation, carrying <paramref name="error"/>.</summary>
    public static Result<T> Error<T>(Error error) => new(default, error);

    /// <summary>True, with the error, when the operation failed.</summary>
    public bool IsError([NotNullWhen(true)] out Error? error)
    {
        error = _error;
        return error is not null;
    }
}

/// <summary>
/// Outcome of an operation that returns a <typeparamref name="T"/>: the value, or the error it failed with.
/// </summary>
public sealed class Result<T>
{
    private readonly T? _value;
    private readonly Error? _error;

    internal Result(T? value, Error? error)
    {
        _value = value;
        _error = error;
    }

    /// <summary>True, with the value, when the operation succeeded; false, with the error, otherwise.</summary>
    public bool IsSuccess([MaybeNullWhen(false)] out T value, [NotNullWhen(false)] out Error? error)
    {
        value = _value;
        error = _error;
        return error is null;
    }
}
