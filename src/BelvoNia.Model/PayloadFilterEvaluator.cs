/*
 * Evaluates a filter tree against one payload document under a schema and returns either a boolean
 * match or an error. TryMatch null-checks its inputs and hands off to Evaluate, which dispatches
 * on the node type. And, Or and Not recurse back into Evaluate, while the leaf matchers first
 * validate value kinds and then check the field against the schema through TryResolveField. Errors
 * stop evaluation and bubble up unchanged, but a document that simply lacks a field is a non-match
 * rather than an error.
 */
namespace BelvoNia.Model;
using Robotico.Result;
using Robotico.Result.Errors;

public static class PayloadFilterEvaluator
{
    public static Result<bool> TryMatch(PayloadFilter filter, PayloadDocument document, PayloadSchema schema)
    {
        ArgumentNullException.ThrowIfNull(filter);
        ArgumentNullException.ThrowIfNull(document);
        ArgumentNullException.ThrowIfNull(schema);
        return Evaluate(filter, document, schema);
    }

    /// <summary>
    /// Unknown PayloadFilter subtypes produce an argument error instead of throwing.
    /// </summary>
    private static Result<bool> Evaluate(PayloadFilter filter, PayloadDocument document, PayloadSchema schema) =>
        filter switch
        {
            PayloadEqFilter eq => MatchEq(eq, document, schema),
            PayloadRangeFilter range => MatchRange(range, document, schema),
            PayloadInFilter inn => MatchIn(inn, document, schema),
            PayloadAndFilter and => MatchAnd(and, document, schema),
            PayloadOrFilter or => MatchOr(or, document, schema),
            PayloadNotFilter not => MatchNot(not, document, schema),
            _ => Result.Error<bool>(VectorErrors.Argument(
                $"Unsupported filter type {filter.GetType().Name}.")),
        };

    private static Result<bool> MatchEq(PayloadEqFilter eq, PayloadDocument document, PayloadSchema schema)
    {
        var fieldCheck = TryResolveField(eq.Field, eq.Value.Kind, schema);
        if (fieldCheck.IsError(out var err)) return Result.Error<bool>(err);
        // Schema validation comes first, so an undeclared field is an error even when the document
        // lacks it, while a declared field that is absent from the document is a plain false.
        return Result.Success(document.TryGet(eq.Field, out var actual) && actual.Contains(eq.Value));
    }

    private static Result<bool> MatchIn(PayloadInFilter inn, PayloadDocument document, PayloadSchema schema)
    {
        // An empty or default list matches nothing and returns before any kind or schema check, so
        // even an unknown field isn't reported in that case.
        if (inn.Values.IsDefaultOrEmpty)
            return Result.Success(false);

        // All candidates must share the first one's kind, so a list of an Int64 followed by a
        // Double fails on the Double.
        var kind = inn.Values[0].Kind;
        foreach (var candidate in inn.Values)
        {
            if (candidate.Kind != kind)
                return Result.Error<bool>(VectorErrors.PayloadType(
                    $"IN list for '{inn.Field}' mixes {kind} and {candidate.Kind}. Hint: use homogeneous values."));
        }

        var fieldCheck = TryResolveField(inn.Field, kind, schema);
        if (fieldCheck.IsError(out var err)) return Result.Error<bool>(err);

        if (!document.TryGet(inn.Field, out var actual))
            return Result.Success(false);

        foreach (var candidate in inn.Values)
            if (actual.Contains(candidate))
                return Result.Success(true);

        return Result.Success(false);
    }

    private static Result<bool> MatchRange(PayloadRangeFilter range, PayloadDocument document, PayloadSchema schema)
    {
        if (range.MinInclusive is null && range.MaxInclusive is null)
            return Result.Error<bool>(VectorErrors.Argument(
                $"Range filter on '{range.Field}' needs min and/or max. Hint: set MinInclusive or MaxInclusive."));

        // The bound kind comes from min, or from max when min is null, and both bounds must agree
        // with it.
        var kind = range.MinInclusive?.Kind ?? range.MaxInclusive!.Value.Kind;
        if (range.MinInclusive is { } minV && minV.Kind != kind)
            return Result.Error<bool>(VectorErrors.PayloadType(
                $"Range min/max kinds differ on '{range.Field}'."));
        if (range.MaxInclusive is { } maxV && maxV.Kind != kind)
            return Result.Error<bool>(VectorErrors.PayloadType(
                $"Range min/max kinds differ on '{range.Field}'."));

        var fieldCheck = TryResolveField(range.Field, kind, schema);
        if (fieldCheck.IsError(out var err)) return Result.Error<bool>(err);

        if (!document.TryGet(range.Field, out var actual))
            return Result.Success(false);

        // A stored value of a different kind is a non-match, not an error.
        if (actual.Kind != kind)
            return Result.Success(false);

        // Both bounds are inclusive: with min 18 and max 65, an Int64 of 65 passes, while 70 gives
        // Compare > 0 and returns false.
        if (range.MinInclusive is { } min && Compare(actual, min) < 0)
            return Result.Success(false);
        if (range.MaxInclusive is { } max && Compare(actual, max) > 0)
            return Result.Success(false);

        return Result.Success(true);
    }

    private static Result<bool> MatchAnd(PayloadAndFilter and, PayloadDocument document, PayloadSchema schema)
    {
        // Stops at the first false child, so errors in later children go unreported; with no
        // children the loop doesn't run and the result is true.
        foreach (var child in and.Children)
        {
            var childResult = Evaluate(child, document, schema);
            if (!childResult.IsSuccess(out var ok, out var err))
                return Result.Error<bool>(err);
            if (!ok)
                return Result.Success(false);
        }

        return Result.Success(true);
    }

    private static Result<bool> MatchOr(PayloadOrFilter or, PayloadDocument document, PayloadSchema schema)
    {
        // Unlike And, an Or with no children (or a default array) is false; otherwise it stops at
        // the first true child.
        if (or.Children.IsDefaultOrEmpty)
            return Result.Success(false);

        foreach (var child in or.Children)
        {
            var childResult = Evaluate(child, document, schema);
            if (!childResult.IsSuccess(out var ok, out var err))
                return Result.Error<bool>(err);
            if (ok)
                return Result.Success(true);
        }

        return Result.Success(false);
    }

    private static Result<bool> MatchNot(PayloadNotFilter not, PayloadDocument document, PayloadSchema schema)
    {
        var childResult = Evaluate(not.Child, document, schema);
        if (!childResult.IsSuccess(out var ok, out var err))
            return Result.Error<bool>(err);
        return Result.Success(!ok);
    }

    private static Result TryResolveField(string field, PayloadFieldKind valueKind, PayloadSchema schema)
    {
        if (!schema.Fields.TryGetValue(field, out var declared))
            return Result.Error(VectorErrors.PayloadField(
                $"Unknown payload field '{field}'. Hint: define it with TryDefinePayloadField."));

        // The filter value kind must equal the declared kind or be the element kind of an array
        // field: with 'tags' declared as Utf8StringArray, a filter on 'tags' using a Utf8String
        // value passes.
        if (declared != valueKind && !IsArrayElementKind(declared, valueKind))
            return Result.Error(VectorErrors.PayloadType(
                $"Filter on '{field}' uses {valueKind} but schema is {declared}. Hint: align filter value kind."));

        return Result.Success();
    }

    /// <summary>
    /// Both arguments are taken to have left's kind, which MatchRange ensures beforehand. Strings
    /// compare ordinally, and kinds not listed here compare as equal.
    /// </summary>
    private static int Compare(PayloadValue left, PayloadValue right) => left.Kind switch
    {
        PayloadFieldKind.Utf8String => string.CompareOrdinal(left.AsUtf8String(), right.AsUtf8String()),
        PayloadFieldKind.Int64 => left.AsInt64().CompareTo(right.AsInt64()),
        PayloadFieldKind.Double => left.AsDouble().CompareTo(right.AsDouble()),
        PayloadFieldKind.Boolean => left.Boolean.CompareTo(right.Boolean),
        PayloadFieldKind.DateTimeUnixMs => left.AsDateTimeUnixMs().CompareTo(right.AsDateTimeUnixMs()),
        _ => 0,
    };

    /// <summary>
    /// Only string arrays and Int64 arrays accept a scalar of their element kind.
    /// </summary>
    private static bool IsArrayElementKind(PayloadFieldKind field, PayloadFieldKind value) =>
        field == PayloadFieldKind.Utf8StringArray && value == PayloadFieldKind.Utf8String
        || field == PayloadFieldKind.Int64Array && value == PayloadFieldKind.Int64;
}
