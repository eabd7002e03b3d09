/*
 * Filter node that matches when the field holds any of the listed values.
 */
namespace BelvoNia.Model;
using System.Collections.Immutable;

public sealed record PayloadInFilter(string Field, ImmutableArray<PayloadValue> Values) : PayloadFilter;
