namespace BelvoNia.Model;

/// <summary>
/// ANN (HNSW) index build policy for collections in the hot tier.
/// </summary>
public enum AnnWarmupPolicy : byte
{
    /// <summary>
    /// Build HNSW graph lazily when a query needs it (first top-k lane pays build latency).
    /// </summary>
    DemandDriven = 0,

    /// <summary>
    /// Warm HNSW graph at open for eligible collections (query latency path uses ready graph only).
    /// </summary>
    Eager = 1,
}
