// Stand-in for the Robotico.Result package, which no registry here serves: written from the calls in
// BelvoNia.Model, with only the members it uses.
namespace Robotico.Result.Errors;

/// <summary>
/// Why an operation failed: a <paramref name="Code"/> that callers tell kinds apart by, and a readable message.
/// </summary>
/// <param name="Code">Kind of the error, e.g. <c>Argument</c>.</param>
/// <param name="Message">What went wrong and a hint to fix it.</param>
public sealed record Error(string Code, string Message);
