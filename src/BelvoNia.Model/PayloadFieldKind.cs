namespace BelvoNia.Model;

/// <summary>
/// Closed set of payload value kinds supported in v1.
/// </summary>
public enum PayloadFieldKind : byte
{
    /// <summary>
    /// UTF-8 string scalar.
    /// </summary>
    Utf8String = 1,

    /// <summary>
    /// Signed 64-bit integer scalar.
    /// </summary>
    Int64 = 2,

    /// <summary>
    /// IEEE 754 double-precision scalar.
    /// </summary>
    Double = 3,

    /// <summary>
    /// Boolean scalar.
    /// </summary>
    Boolean = 4,

    /// <summary>
    /// Unix epoch milliseconds (UTC), stored as signed 64-bit integer.
    /// </summary>
    DateTimeUnixMs = 5,

    /// <summary>
    /// Ordered set of UTF-8 strings (containment queries).
    /// </summary>
    Utf8StringArray = 6,

    /// <summary>
    /// Ordered set of signed 64-bit integers (containment queries).
    /// </summary>
    Int64Array = 7,
}
