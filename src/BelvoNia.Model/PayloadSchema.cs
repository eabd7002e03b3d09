using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Robotico.Result;

namespace BelvoNia.Model;

/// <summary>
/// Per-collection payload field registry and validator.
/// </summary>
public sealed class PayloadSchema
{
    /// <summary>
    /// Ordinal keys: "Score" and "score" are two distinct fields, with no culture-dependent case
    /// folding.
    /// </summary>
    private readonly Dictionary<string, PayloadFieldKind> _fields = new(StringComparer.Ordinal);

    /// <summary>
    /// Live view of defined field names and kinds.
    /// </summary>
    public IReadOnlyDictionary<string, PayloadFieldKind> Fields => _fields;

    /// <summary>
    /// Registers a payload field name before use in upserts or filters.
    /// </summary>
    /// <param name="fieldName">Field name (trimmed; must be non-empty).</param>
    /// <param name="kind">Declared primitive or vector kind for values of this field.</param>
    /// <returns>Success when addition succeeds; <see cref="VectorErrors.Argument"/> or <see cref="VectorErrors.PayloadType"/> on invalid input.</returns>
    public Result TryDefine(string fieldName, PayloadFieldKind kind)
    {
        if (string.IsNullOrWhiteSpace(fieldName))
            return Result.Error(
                VectorErrors.Argument("Payload field name must be non-empty. Hint: use stable names like 'tenant' or 'score'."));

        // Names are stored trimmed, so " tenant " and "tenant" register the same field.
        var name = fieldName.Trim();
        if (_fields.TryGetValue(name, out var existing))
        {
            // Redefining a field with the same kind succeeds and changes nothing, so repeated
            // setup calls are harmless.
            if (existing == kind)
                return Result.Success();

            return Result.Error(
                VectorErrors.PayloadType(
                    $"Payload field '{name}' already defined as {existing}; cannot redefine as {kind}. Hint: choose a new field name."));
        }

        // This catches casted bytes outside the enum; 0 is rejected because the kinds start at 1.
        // An existing field is checked first, so an undefined kind on a known name reports a
        // redefinition error.
        if (!Enum.IsDefined(kind))
            return Result.Error(
                VectorErrors.PayloadType($"Unknown payload field kind {(byte)kind}. Hint: use Utf8String, Int64, Double, Boolean, DateTimeUnixMs, or arrays."));

        _fields[name] = kind;
        return Result.Success();
    }

    /// <summary>
    /// Validates every field in the document against declared kinds.
    /// </summary>
    /// <param name="document">Non-null payload document.</param>
    /// <returns><see cref="VectorErrors.PayloadField"/> when a key is undefined; <see cref="VectorErrors.PayloadType"/> on kind mismatch.</returns>
    public Result TryValidateDocument(PayloadDocument document)
    {
        ArgumentNullException.ThrowIfNull(document);

        // Stops at the first bad field in enumeration order; an empty document always validates.
        foreach (var (field, value) in document.Fields)
        {
            if (!_fields.TryGetValue(field, out var expected))
                return Result.Error(
                    VectorErrors.PayloadField($"Unknown payload field '{field}'. Hint: define it with TryDefinePayloadField before upsert."));

            if (value.Kind != expected)
                return Result.Error(
                    VectorErrors.PayloadType(
                        $"Payload field '{field}' expected {expected} but got {value.Kind}. Hint: convert the value or fix the schema."));
        }

        return Result.Success();
    }

    /// <summary>
    /// Returns an immutable snapshot of defined fields in deterministic order (sorted by field name).
    /// </summary>
    public ImmutableArray<(string FieldName, PayloadFieldKind Kind)> Snapshot()
    {
        // The ordinal sort gives the same order on every machine and culture, independent of
        // dictionary insertion order.
        return _fields.OrderBy(static kv => kv.Key, StringComparer.Ordinal)
            .Select(static kv => (kv.Key, kv.Value))
            .ToImmutableArray();
    }
}
