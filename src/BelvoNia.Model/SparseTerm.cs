namespace BelvoNia.Model;

/// <summary>
/// One term in a sparse lexical vector (BM25-style weight per UTF-8 term).
/// </summary>
/// <param name="term">Non-empty term text (tokenizer output or caller-supplied token).</param>
/// <param name="weight">Strictly positive finite weight for that term.</param>
public readonly struct SparseTerm
{
    /// <summary>
    /// Creates a sparse term pair without validation (use <see cref="SparseVector.TryCreate"/> at boundaries).
    /// </summary>
    /// <param name="term">Term text.</param>
    /// <param name="weight">Positive weight.</param>
    public SparseTerm(string term, float weight)
    {
        // No checks run here. Only SparseVector.TryCreate enforces a non-blank trimmed term and a
        // finite weight above zero.
        Term = term;
        Weight = weight;
    }

    /// <summary>Lexical term key (dictionary key for merge semantics).</summary>
    public string Term { get; }

    /// <summary>Term frequency–like weight.</summary>
    public float Weight { get; }
}
