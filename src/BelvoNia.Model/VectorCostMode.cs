namespace BelvoNia.Model;

/// <summary>
/// Batch query execution policy trading throughput against resource footprint.
/// </summary>
public enum VectorCostMode : byte
{
    /// <summary>Maximize parallelism and minimize wall-clock latency.</summary>
    LatencyOptimized = 0,

    /// <summary>Serialize queries per collection to reduce peak memory.</summary>
    CostOptimized = 1,
}
