namespace BelvoNia.Model;

/// <summary>
/// Caps for ordinal text tokenization used by <see cref="SparseVector"/> text constructors.
/// </summary>
public static class SparseTextLimits
{
    /// <summary>
    /// Maximum UTF-16 <see cref="string.Length"/> of source text.
    /// </summary>
    public const int MaxCharCount = 1_048_576;

    /// <summary>
    /// Maximum token count after Unicode-letter ordinal tokenization.
    /// </summary>
    public const int MaxTokenCount = 100_000;
}
