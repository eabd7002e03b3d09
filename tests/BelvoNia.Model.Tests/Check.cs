using Robotico.Result;

namespace BelvoNia.Model.Tests;

/// <summary>Unwraps results in tests: the value of a success, or the kind of an error.</summary>
internal static class Check
{
    public static T Ok<T>(Result<T> result)
    {
        // On failure the assertion shows the error's message.
        Assert.True(result.IsSuccess(out var value, out var error), error?.Message);
        return value;
    }

    public static void Ok(Result result) => Assert.False(result.IsError(out var error), error?.Message);

    public static void Fails(string kind, Result result)
    {
        Assert.True(result.IsError(out var error));
        // The kind is compared with Error.Code, which VectorErrors sets to its member name, such
        // as "Argument".
        Assert.Equal(kind, error.Code);
    }

    public static void Fails<T>(string kind, Result<T> result)
    {
        Assert.False(result.IsSuccess(out _, out var error));
        Assert.Equal(kind, error.Code);
    }
}
