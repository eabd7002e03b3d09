/*
 * Common base of the filter node records that PayloadFilterEvaluator dispatches on.
 */
namespace BelvoNia.Model;

public abstract record PayloadFilter;
