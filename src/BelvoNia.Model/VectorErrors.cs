using Robotico.Result.Errors;

namespace BelvoNia.Model;

/// <summary>
/// Errors returned by BelvoNia.Model's <c>Try…</c> calls; a caller tells their kinds apart by <see cref="Error.Code"/>,
/// which is the name of the member that made the error.
/// </summary>
public static class VectorErrors
{
    /// <summary>An argument is blank, negative, out of range or otherwise invalid.</summary>
    /// <param name="message">What went wrong, with a 'Hint:'.</param>
    public static Error Argument(string message) => new(nameof(Argument), message);

    /// <summary>A payload value's kind does not match the kind its field is declared with.</summary>
    /// <param name="message">What went wrong, with a 'Hint:'.</param>
    public static Error PayloadType(string message) => new(nameof(PayloadType), message);

    /// <summary>A payload field is not defined in the schema.</summary>
    /// <param name="message">What went wrong, with a 'Hint:'.</param>
    public static Error PayloadField(string message) => new(nameof(PayloadField), message);
}
