/*
 * Filter node that matches when at least one child filter matches.
 */
namespace BelvoNia.Model;
using System.Collections.Immutable;

public sealed record PayloadOrFilter(ImmutableArray<PayloadFilter> Children) : PayloadFilter;
