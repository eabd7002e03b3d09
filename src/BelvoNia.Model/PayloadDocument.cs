/*
 * Immutable set of named payload values, copied on construction into a dictionary keyed by
 * ordinal, case-sensitive field names. TryGet is how the filter evaluator reads a field.
 */
namespace BelvoNia.Model;
using System.Collections.Immutable;

public sealed class PayloadDocument
{
    public static PayloadDocument Empty { get; } = new(ImmutableDictionary<string, PayloadValue>.Empty);

    public PayloadDocument(IReadOnlyDictionary<string, PayloadValue> fields)
    {
        ArgumentNullException.ThrowIfNull(fields);
        this.Fields = fields.ToImmutableDictionary(StringComparer.Ordinal);
    }

    public ImmutableDictionary<string, PayloadValue> Fields { get; }

    public bool IsEmpty => this.Fields.IsEmpty;

    public bool TryGet(string field, out PayloadValue value)
        => this.Fields.TryGetValue(field, out value);
}
