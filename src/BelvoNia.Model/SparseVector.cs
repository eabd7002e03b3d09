using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Robotico.Result;

namespace BelvoNia.Model;

/// <summary>
/// Immutable sparse lexical vector (unique terms).
/// </summary>
public sealed class SparseVector
{
    /// <summary>
    /// Lazy caches are filled on first read. Both derive only from Terms, so rebuilding one gives
    /// the same result.
    /// </summary>
    private Dictionary<string, float>? _weights;
    private float? _weightSum;

    /// <summary>
    /// Empty vector shared by all tenant/document paths.
    /// </summary>
    public static SparseVector Empty { get; } = new(ImmutableArray<SparseTerm>.Empty);

    /// <summary>
    /// Initializes a vector from pre-validated terms.
    /// </summary>
    public SparseVector(ImmutableArray<SparseTerm> terms)
    {
        Terms = terms;
    }

    /// <summary>
    /// Terms in the order they were supplied at creation.
    /// </summary>
    public ImmutableArray<SparseTerm> Terms { get; }

    /// <summary>True when no lexical mass is present.</summary>
    public bool IsEmpty => Terms.IsDefaultOrEmpty;

    /// <summary>Count of distinct terms.</summary>
    public int TermCount => IsEmpty ? 0 : Terms.Length;

    /// <summary>
    /// Sum of all term weights (BM25 document length proxy). Cached after first read; vectors are immutable after
    /// <see cref="TryCreate"/> / <see cref="TryFromTokens"/> / tokenizer paths.
    /// </summary>
    public float WeightSum => _weightSum ??= SumWeights();

    /// <summary>
    /// Gets weight for an ordinal term key if present.
    /// </summary>
    /// <param name="term">Ordinal term key (caller must match tokenization rules, e.g. lowercase letters/digits).</param>
    /// <returns>True and weight set when the term exists.</returns>
    public bool TryGetWeight(string term, out float weight)
        => (_weights ??= BuildWeights()).TryGetValue(term, out weight);

    /// <summary>
    /// True when <paramref name="term"/> is a strict ordinal key in <see cref="Terms"/>.
    /// </summary>
    public bool ContainsTerm(string term)
        => TryGetWeight(term, out _);

    private float SumWeights()
    {
        var sum = 0f;
        foreach (var t in Terms)
            sum += t.Weight;
        return sum;
    }

    private Dictionary<string, float> BuildWeights()
    {
        // The constructor does no deduplication, so a repeated term here overwrites the earlier
        // one and the last weight wins.
        var map = new Dictionary<string, float>(TermCount, StringComparer.Ordinal);
        foreach (var t in Terms)
            map[t.Term] = t.Weight;
        return map;
    }

    /// <summary>
    /// Validates caller-provided terms (duplicate keys must be pre-merged by caller).
    /// </summary>
    public static Result<SparseVector> TryCreate(IReadOnlyList<(string Term, float Weight)> terms)
    {
        ArgumentNullException.ThrowIfNull(terms);
        // Empty input returns the shared Empty instance rather than a new vector.
        if (terms.Count == 0)
            return Result.Success(Empty);

        var builder = ImmutableArray.CreateBuilder<SparseTerm>(terms.Count);
        var seen = new HashSet<string>(StringComparer.Ordinal);
        foreach (var (term, weight) in terms)
        {
            if (string.IsNullOrWhiteSpace(term))
                return Result.Error<SparseVector>(VectorErrors.Argument("Sparse term must be non-empty. Hint: tokenize before SparseVector.TryCreate."));
            // NaN fails every comparison, so weight <= 0 alone would let it through; the explicit
            // NaN and infinity checks are required.
            if (weight <= 0 || float.IsNaN(weight) || float.IsInfinity(weight))
                return Result.Error<SparseVector>(VectorErrors.Argument($"Sparse weight for '{term}' must be finite and > 0."));

            // Trimming happens before the duplicate check, so " a" and "a" collide. The whitespace
            // test above guarantees the trimmed key is non-empty.
            var key = term.Trim();
            if (!seen.Add(key))
                return Result.Error<SparseVector>(VectorErrors.Argument($"Duplicate sparse term '{key}'. Hint: merge weights before create."));
            builder.Add(new SparseTerm(key, weight));
        }

        return Result.Success(new SparseVector(builder.ToImmutable()));
    }

    /// <summary>
    /// Builds a term-frequency vector from pre-tokenized strings (Unicode-letter ordinal semantics up to caller).
    /// </summary>
    public static Result<SparseVector> TryFromTokens(IEnumerable<string> tokens)
    {
        ArgumentNullException.ThrowIfNull(tokens);
        var counts = new Dictionary<string, float>(StringComparer.Ordinal);
        foreach (var raw in tokens)
        {
            if (string.IsNullOrWhiteSpace(raw))
                continue;

            var key = raw.Trim();
            // This counts occurrences: ["a","b","a"] gives a=2 and b=1. Keys are already unique
            // and weights are at least 1, so TryCreate's duplicate and weight checks always pass
            // on this path.
            counts[key] = counts.TryGetValue(key, out var w) ? w + 1f : 1f;
        }

        return TryCreate(counts.Select(static kv => (kv.Key, kv.Value)).ToList());
    }

    /// <summary>
    /// Tokenizes UTF-16 text (invariant lowercase, Unicode-letter/digit runs) and accumulates term-frequency weights.
    /// </summary>
    /// <param name="text">Non-null, at most 1 048 576 UTF-16 chars; at most 100 000 tokens.</param>
    public static Result<SparseVector> TryFromText(string text)
    {
        ArgumentNullException.ThrowIfNull(text);
        // Tokenizer limit errors are passed through unchanged; no partial vector is built.
        var tok = SparseTextTokenizer.TryTokenize(text);
        if (!tok.IsSuccess(out var tokens, out var err))
            return Result.Error<SparseVector>(err);

        return TryFromTokens(tokens);
    }
}
