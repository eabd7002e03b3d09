using Robotico.Result;

namespace BelvoNia.Model;

/// <summary>
/// BM25 scoring hyperparameters for sparse TF-IDF fusion (k1 saturation, b length normalization).
/// </summary>
public sealed class VectorBm25Parameters
{
    /// <summary>
    /// Default BM25 parameters (Lucene-style 1.2 / 0.75).
    /// </summary>
    public static VectorBm25Parameters Default { get; } = new(k1: 1.2f, b: 0.75f);

    /// <summary>
    /// Immutable BM25 hyperparameters (unvalidated; use <see cref="TryCreate"/> at boundaries).
    /// </summary>
    public VectorBm25Parameters(float k1 = 1.2f, float b = 0.75f)
    {
        // No validation happens here; Default relies on 1.2 and 0.75 being inside the TryCreate
        // ranges.
        K1 = k1;
        B = b;
    }

    /// <summary>Term frequency saturation (≥ 0).</summary>
    public float K1 { get; }

    /// <summary>Length normalization blend (0 = off, 1 = full document length).</summary>
    public float B { get; }

    /// <summary>
    /// Validates BM25 coefficients (k1 finite non-negative, b ∈ [0, 1]).
    /// </summary>
    /// <param name="k1">Term frequency saturation.</param>
    /// <param name="b">Length normalization blend.</param>
    /// <returns>Success or <see cref="VectorErrors.Argument"/>.</returns>
    public static Result<VectorBm25Parameters> TryCreate(float k1 = 1.2f, float b = 0.75f)
    {
        // NaN slips past k1 < 0 because comparisons with NaN are false, so it is tested
        // separately. Infinity is rejected as well.
        if (k1 < 0 || float.IsNaN(k1) || float.IsInfinity(k1))
            return Result.Error<VectorBm25Parameters>(VectorErrors.Argument($"BM25 k1 must be finite and ≥ 0 (got {k1})."));

        // b > 1 already excludes positive infinity and b < 0 excludes negative infinity, so only
        // NaN needs its own test.
        if (b < 0 || b > 1 || float.IsNaN(b))
            return Result.Error<VectorBm25Parameters>(VectorErrors.Argument($"BM25 b must be in [0, 1] (got {b})."));

        return Result.Success(new VectorBm25Parameters(k1, b));
    }
}
