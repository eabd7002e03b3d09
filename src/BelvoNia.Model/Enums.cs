namespace BelvoNia.Model;

/// <summary>
/// Coarse input modality for routing, fusion weights, and embedding providers.
/// <see cref="Text"/> is the baseline for existing hybrid retrieval; the rest are
/// reserved for multimodal expansion (see <c>docs/MULTIMODAL_VECTOR.md</c>).
/// </summary>
public enum VectorModality : byte
{
    /// <summary>
    /// Zero is the default for an unset field, so an unassigned modality reads as Unspecified,
    /// never Text.
    /// </summary>
    Unspecified = 0,
    /// <summary>
    /// Values are explicit, so reordering members keeps each number unchanged.
    /// </summary>
    Text = 1,
    Image = 2,
    Audio = 3,
    Video = 4,
    Mixed = 5,
}

/// <summary>
/// How dense + sparse (or multi-modal) branches are combined before final rank.
/// </summary>
public enum VectorFusionKind : byte
{
    /// <summary>Reciprocal rank fusion (default; no extra encoder calls).</summary>
    Rrf = 0,

    /// <summary>Explicit per-run weights in execution summaries.</summary>
    Weighted = 1,
}
