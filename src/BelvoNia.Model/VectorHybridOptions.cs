namespace BelvoNia.Model;

/// <summary>
/// Hybrid query fusion settings (dense + sparse).
/// </summary>
public sealed class VectorHybridOptions
{
    /// <summary>
    /// Default hybrid options (RRF, equal weights, k=60, candidateLimit=50).
    /// </summary>
    public static VectorHybridOptions Default { get; } = new(VectorFusionKind.Rrf, 0.5f, 0.5f, 60, 50);

    /// <summary>
    /// Immutable hybrid fusion options.
    /// </summary>
    public VectorHybridOptions(VectorFusionKind fusion = VectorFusionKind.Rrf, float denseWeight = 0.5f, float sparseWeight = 0.5f, int rrfK = 60, int candidateLimit = 50)
    {
        // Weights, RrfK and CandidateLimit are stored unchecked; nothing here enforces positivity
        // or that the two weights sum to 1. Default uses 0.5 each, k 60 and 50 candidates.
        Fusion = fusion;
        DenseWeight = denseWeight;
        SparseWeight = sparseWeight;
        RrfK = rrfK;
        CandidateLimit = candidateLimit;
    }

    /// <summary>Score fusion strategy between lanes.</summary>
    public VectorFusionKind Fusion { get; }

    /// <summary>Weight for dense cosine scores when using <see cref="VectorFusionKind.WeightedAlpha"/>.</summary>
    public float DenseWeight { get; }

    /// <summary>Weight for sparse BM25 scores when using weighted fusion.</summary>
    public float SparseWeight { get; }

    /// <summary>RRF constant (typical 60).</summary>
    public int RrfK { get; }

    /// <summary>Lanes candidate pool size before fusion trim to <see cref="VectorQuery.Top"/>.</summary>
    public int CandidateLimit { get; }
}
