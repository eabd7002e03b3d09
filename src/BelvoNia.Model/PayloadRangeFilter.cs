namespace BelvoNia.Model;

/// <summary>
/// Optional numeric range on a payload field; both bounds are inclusive when set.
/// </summary>
/// <param name="Field">Payload field name (must exist in schema as scalar comparable type).</param>
/// <param name="MinInclusive">Lower bound; <see langword="null"/> means unbounded below.</param>
/// <param name="MaxInclusive">Upper bound; <see langword="null"/> means unbounded above.</param>
public sealed record PayloadRangeFilter(string Field, PayloadValue? MinInclusive, PayloadValue? MaxInclusive) : PayloadFilter;
