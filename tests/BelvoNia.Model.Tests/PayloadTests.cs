/*
 * Exercises the payload schema and the filter evaluator against two fixed documents: Acme with
 * score 42 and Globex with score 7. Schema() builds a new four-field schema on every call, so no
 * test sees fields another test defined. Match evaluates a filter against such a schema and
 * unwraps the boolean, so any error fails the test at that call. The cases cover document
 * validation, boolean combinations of filters, error codes for bad fields, kinds and bounds, and
 * matching on arrays and on absent fields.
 */
using static BelvoNia.Model.Tests.Check;

namespace BelvoNia.Model.Tests;

public class PayloadTests
{
    /// <summary>
    /// Globex's score of 7 falls below the threshold of 10 used in the filter cases, while Acme's
    /// 42 is above it.
    /// </summary>
    private static readonly PayloadDocument Acme = Doc(("tenant", PayloadValue.Utf8String("acme")), ("score", PayloadValue.Int64(42)));
    private static readonly PayloadDocument Globex = Doc(("tenant", PayloadValue.Utf8String("globex")), ("score", PayloadValue.Int64(7)));

    /// <summary>
    /// ToDictionary throws if the same field name is passed twice.
    /// </summary>
    private static PayloadDocument Doc(params (string Field, PayloadValue Value)[] fields) =>
        new(fields.ToDictionary(f => f.Field, f => f.Value));

    private static PayloadSchema Schema()
    {
        var schema = new PayloadSchema();
        // The padded " tenant " still matches documents keyed "tenant" and appears as "tenant" in
        // the snapshot, so field names are trimmed when defined.
        Ok(schema.TryDefine(" tenant ", PayloadFieldKind.Utf8String));
        Ok(schema.TryDefine("score", PayloadFieldKind.Int64));
        Ok(schema.TryDefine("tags", PayloadFieldKind.Utf8StringArray));
        Ok(schema.TryDefine("ids", PayloadFieldKind.Int64Array));
        return schema;
    }

    private static bool Match(PayloadFilter filter, PayloadDocument document) =>
        Ok(PayloadFilterEvaluator.TryMatch(filter, document, Schema()));

    [Fact]
    public void Schema_defines_fields_and_validates_documents()
    {
        var schema = Schema();

        // Acme sets only two of the four defined fields, so validation accepts documents that
        // leave fields out.
        Ok(schema.TryValidateDocument(Acme));
        // The expected order is by name, not by the order the fields were defined in.
        Assert.Equal(["ids", "score", "tags", "tenant"], schema.Snapshot().Select(f => f.FieldName));
    }

    [Fact]
    public void Schema_rejects_redefinition_blank_names_and_bad_documents()
    {
        var schema = Schema();

        // Redefining a field with its existing kind succeeds; only a different kind fails.
        Ok(schema.TryDefine("score", PayloadFieldKind.Int64));
        Fails("PayloadType", schema.TryDefine("score", PayloadFieldKind.Double));
        Fails("Argument", schema.TryDefine("  ", PayloadFieldKind.Int64));
        Fails("PayloadField", schema.TryValidateDocument(Doc(("color", PayloadValue.Utf8String("red")))));
        // A Double is rejected for an Int64 field, so values are not converted between numeric
        // kinds.
        Fails("PayloadType", schema.TryValidateDocument(Doc(("score", PayloadValue.Double(4.2)))));
    }

    [Fact]
    public void Filters_match_documents()
    {
        var acmeTenant = PayloadFilters.Eq("tenant", PayloadValue.Utf8String("acme"));
        var highScore = PayloadFilters.Range("score", minInclusive: PayloadValue.Int64(10));
        // Each row gives the expected match for Acme and then for Globex. For example,
        // Or(acmeTenant, Not(highScore)) matches Acme by its tenant and Globex because 7 < 10.
        var cases = new (PayloadFilter Filter, bool Acme, bool Globex)[]
        {
            (acmeTenant, true, false),
            (highScore, true, false),
            (PayloadFilters.In("tenant", PayloadValue.Utf8String("globex"), PayloadValue.Utf8String("initech")), false, true),
            (PayloadFilters.And(acmeTenant, PayloadFilters.Range("score", maxInclusive: PayloadValue.Int64(10))), false, false),
            (PayloadFilters.Or(acmeTenant, PayloadFilters.Not(highScore)), true, true),
            (PayloadFilters.Not(acmeTenant), false, true),
        };

        foreach (var (filter, acme, globex) in cases)
        {
            Assert.Equal(acme, Match(filter, Acme));
            Assert.Equal(globex, Match(filter, Globex));
        }
    }

    [Fact]
    public void Filters_report_unknown_fields_kind_mismatches_and_missing_bounds()
    {
        var schema = Schema();
        var unknown = PayloadFilters.Eq("color", PayloadValue.Utf8String("red"));

        Fails("PayloadField", PayloadFilterEvaluator.TryMatch(unknown, Acme, schema));
        Fails("PayloadType", PayloadFilterEvaluator.TryMatch(PayloadFilters.Eq("score", PayloadValue.Utf8String("42")), Acme, schema));
        // One Double among the Int64 values is enough to fail, so every value in an In list must
        // match the field's kind.
        Fails("PayloadType", PayloadFilterEvaluator.TryMatch(
            PayloadFilters.In("score", PayloadValue.Int64(42), PayloadValue.Double(42)), Acme, schema));
        // A Range with neither bound fails with Argument.
        Fails("Argument", PayloadFilterEvaluator.TryMatch(PayloadFilters.Range("score"), Acme, schema));
        // The first operand matches, so this error comes from the unknown field in the second.
        Fails("PayloadField", PayloadFilterEvaluator.TryMatch(
            PayloadFilters.And(PayloadFilters.Eq("score", PayloadValue.Int64(42)), unknown), Acme, schema));
        // Not does not turn an error into a match.
        Fails("PayloadField", PayloadFilterEvaluator.TryMatch(PayloadFilters.Not(unknown), Acme, schema));
    }

    [Fact]
    public void Filters_match_arrays_by_containment_bounds_inclusively_and_missing_fields_never()
    {
        // This document has no score field, which the last three assertions rely on.
        var arrays = Doc(
            ("tags", PayloadValue.Utf8StringArray(["red", "blue"])),
            ("ids", PayloadValue.Int64Array([3, 5])));

        Assert.True(Match(PayloadFilters.In("tags", PayloadValue.Utf8String("blue")), arrays));
        // Containment is case-sensitive, so "Blue" does not match the stored "blue".
        Assert.False(Match(PayloadFilters.In("tags", PayloadValue.Utf8String("Blue")), arrays));
        // The list matches when any of its values is in the array: 1 is absent but 5 is present.
        Assert.True(Match(PayloadFilters.In("ids", PayloadValue.Int64(1), PayloadValue.Int64(5)), arrays));
        Assert.False(Match(PayloadFilters.In("ids", PayloadValue.Int64(4)), arrays));
        // Eq on an array field also tests containment.
        Assert.True(Match(PayloadFilters.Eq("tags", PayloadValue.Utf8String("red")), arrays));
        Assert.False(Match(PayloadFilters.Eq("ids", PayloadValue.Int64(4)), arrays));
        Assert.True(Match(PayloadFilters.Range("score", PayloadValue.Int64(42), PayloadValue.Int64(42)), Acme));
        // Score is defined in the schema but absent from the document, so Eq, Range and In all
        // return false rather than an error.
        Assert.False(Match(PayloadFilters.Eq("score", PayloadValue.Int64(42)), arrays));
        Assert.False(Match(PayloadFilters.Range("score", PayloadValue.Int64(0)), arrays));
        Assert.False(Match(PayloadFilters.In("score", PayloadValue.Int64(42)), arrays));
    }
}
