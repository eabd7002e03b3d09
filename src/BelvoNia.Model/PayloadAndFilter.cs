/*
 * Filter node that matches only when every child filter matches.
 */
namespace BelvoNia.Model;
using System.Collections.Immutable;

public sealed record PayloadAndFilter(ImmutableArray<PayloadFilter> Children) : PayloadFilter;
