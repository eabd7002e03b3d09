/*
 * Factory helpers that build the filter records, turning params arrays into immutable arrays so
 * callers can nest And, Or and Not around leaf filters.
 */
namespace BelvoNia.Model;
using System.Collections.Immutable;

public static class PayloadFilters
{
    public static PayloadEqFilter Eq(string field, PayloadValue value) => new(field, value);

    /// <summary>
    /// Both bounds default to null; a range with neither bound is still built here but is rejected
    /// as an argument error at evaluation.
    /// </summary>
    public static PayloadRangeFilter Range(string field, PayloadValue? minInclusive = null, PayloadValue? maxInclusive = null)
        => new(field, minInclusive, maxInclusive);

    public static PayloadInFilter In(string field, params PayloadValue[] values)
        => new(field, ImmutableArray.Create(values));

    public static PayloadAndFilter And(params PayloadFilter[] children)
        => new(ImmutableArray.Create(children));

    public static PayloadOrFilter Or(params PayloadFilter[] children)
        => new(ImmutableArray.Create(children));

    public static PayloadNotFilter Not(PayloadFilter child) => new(child);
}
