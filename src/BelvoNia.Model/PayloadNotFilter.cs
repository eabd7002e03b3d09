/*
 * Filter node that inverts the result of its single child filter.
 */
namespace BelvoNia.Model;

public sealed record PayloadNotFilter(PayloadFilter Child) : PayloadFilter;
