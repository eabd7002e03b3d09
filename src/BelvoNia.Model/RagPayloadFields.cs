namespace BelvoNia.Model;

/// <summary>
/// Conventional payload field names for RAG citation and range filters (not enforced by the engine).
/// </summary>
public static class RagPayloadFields
{
    /// <summary>Stable source document key (UTF-8 string).</summary>
    public const string SourceId = "source_id";

    /// <summary>Inclusive chunk start index (Int64).</summary>
    public const string ChunkStart = "chunk_start";

    /// <summary>Inclusive chunk end index (Int64).</summary>
    public const string ChunkEnd = "chunk_end";

    /// <summary>Optional section heading (UTF-8 string).</summary>
    public const string Heading = "heading";
}
