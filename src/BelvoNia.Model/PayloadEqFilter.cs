/*
 * Filter node that tests one field against one value through PayloadValue.Contains.
 */
namespace BelvoNia.Model;

public sealed record PayloadEqFilter(string Field, PayloadValue Value) : PayloadFilter;
