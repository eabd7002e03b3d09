namespace BelvoNia.Model;

/// <summary>
/// Capacity tier assignment for a document collection. Tier moves are metadata-only; no bulk vector rewrite.
/// </summary>
public enum CollectionStorageTier : byte
{
    /// <summary>
    /// RAM-resident vectors; eligible for HNSW warmup.
    /// </summary>
    Hot = 0,

    /// <summary>
    /// File-backed storage with optional LRU cache; brute-force query path.
    /// </summary>
    Warm = 1,

    /// <summary>
    /// Ingest-only file storage; no query lanes.
    /// </summary>
    Cold = 2,
}
