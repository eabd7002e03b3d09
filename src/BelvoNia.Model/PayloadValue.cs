using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;

namespace BelvoNia.Model;

/// <summary>
/// Closed-discriminant optional payload value. Contains a <see cref="PayloadValue"/> for at most one
/// of the supported kinds, indicated by <see cref="Kind"/>.
/// </summary>
public readonly struct PayloadValue : IEquatable<PayloadValue>
{
    private readonly string? _utf8;
    private readonly long _i64;
    private readonly double _f64;
    private readonly ImmutableArray<string> _utf8Array;
    private readonly ImmutableArray<long> _i64Array;

    /// <summary>
    /// Each factory fills only the slot for its kind and leaves the others at zero, null or
    /// default. The accessors read just the slot that Kind selects.
    /// </summary>
    private PayloadValue(
        PayloadFieldKind kind,
        string? utf8,
        long i64,
        double f64,
        bool boolean,
        ImmutableArray<string> utf8Array = default,
        ImmutableArray<long> i64Array = default)
    {
        Kind = kind;
        _utf8 = utf8;
        _i64 = i64;
        _f64 = f64;
        Boolean = boolean;
        _utf8Array = utf8Array;
        _i64Array = i64Array;
    }

    /// <summary>
    /// Declared kind of this payload value.
    /// </summary>
    public PayloadFieldKind Kind { get; }

    /// <summary>
    /// Boolean value when <see cref="Kind"/> is <see cref="PayloadFieldKind.Boolean"/>; ignored otherwise.
    /// </summary>
    public bool Boolean { get; }

    /// <summary>
    /// Creates a UTF-8 string payload value (exact match filters).
    /// </summary>
    /// <param name="value">Non-null string.</param>
    /// <returns>Payload value instance.</returns>
    public static PayloadValue Utf8String(string value)
    {
        ArgumentNullException.ThrowIfNull(value);
        // Boolean is always false for non-Boolean kinds, so the shared field never leaks a value
        // across kinds.
        return new PayloadValue(PayloadFieldKind.Utf8String, value, 0, 0, false);
    }

    /// <summary>
    /// Creates a signed 64-bit integer payload value.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <returns>Payload value instance.</returns>
    public static PayloadValue Int64(long value)
    {
        return new PayloadValue(PayloadFieldKind.Int64, null, value, 0, false);
    }

    /// <summary>
    /// Creates an IEEE double payload value.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <returns>Payload value instance.</returns>
    public static PayloadValue Double(double value)
    {
        return new PayloadValue(PayloadFieldKind.Double, null, 0, value, false);
    }

    /// <summary>
    /// Creates a boolean payload value.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <returns>Payload value instance.</returns>
    public static PayloadValue FromBoolean(bool value)
    {
        return new PayloadValue(PayloadFieldKind.Boolean, null, 0, 0, value);
    }

    /// <summary>
    /// Creates a UTC Unix milliseconds timestamp payload value.
    /// </summary>
    /// <param name="unixMilliseconds">UTC epoch milliseconds.</param>
    /// <returns>Payload value instance.</returns>
    public static PayloadValue DateTimeUnixMs(long unixMilliseconds)
    {
        return new PayloadValue(PayloadFieldKind.DateTimeUnixMs, null, unixMilliseconds, 0, false);
    }

    /// <summary>
    /// Creates a UTF-8 string array payload value.
    /// </summary>
    /// <param name="values">Non-null collection of non-null strings.</param>
    /// <returns>Payload value instance.</returns>
    public static PayloadValue Utf8StringArray(IReadOnlyList<string> values)
    {
        ArgumentNullException.ThrowIfNull(values);
        // This copies into a new array sized to the input. Null elements are rejected, so stored
        // string arrays never contain null and ordinal comparisons on them cannot see one.
        var builder = ImmutableArray.CreateBuilder<string>(values.Count);
        foreach (var v in values)
        {
            if (v is null)
                throw new ArgumentNullException(nameof(values), "Array element must not be null.");

            builder.Add(v);
        }

        return new PayloadValue(PayloadFieldKind.Utf8StringArray, null, 0, 0, false, builder.ToImmutable(), default);
    }

    /// <summary>
    /// Creates an Int64 array payload value.
    /// </summary>
    /// <param name="values">Non-null collection of integers.</param>
    /// <returns>Payload value instance.</returns>
    public static PayloadValue Int64Array(IReadOnlyList<long> values)
    {
        ArgumentNullException.ThrowIfNull(values);
        // ToImmutableArray snapshots the list, so later changes to the caller's list do not affect
        // this value.
        return new PayloadValue(
            PayloadFieldKind.Int64Array,
            null,
            0,
            0,
            false,
            default,
            values.ToImmutableArray());
    }

    /// <summary>
    /// Visits the scalar UTF-8 string payload.
    /// </summary>
    /// <returns>String value.</returns>
    /// <exception cref="InvalidOperationException">Thrown when <see cref="Kind"/> is not <see cref="PayloadFieldKind.Utf8String"/>.</exception>
    public string AsUtf8String()
    {
        if (Kind != PayloadFieldKind.Utf8String)
            throw new InvalidOperationException("Not a Utf8String payload value.");

        // The Kind check guarantees the Utf8String factory set this field, and that factory
        // refused null.
        return _utf8!;
    }

    /// <summary>
    /// Visits the Int64 scalar payload.
    /// </summary>
    /// <returns>Int64 value.</returns>
    /// <exception cref="InvalidOperationException">Thrown when <see cref="Kind"/> is not <see cref="PayloadFieldKind.Int64"/>.</exception>
    public long AsInt64()
    {
        if (Kind != PayloadFieldKind.Int64)
            throw new InvalidOperationException("Not an Int64 payload value.");

        return _i64;
    }

    /// <summary>
    /// Visits the Double scalar payload.
    /// </summary>
    /// <returns>Double value.</returns>
    /// <exception cref="InvalidOperationException">Thrown when <see cref="Kind"/> is not <see cref="PayloadFieldKind.Double"/>.</exception>
    public double AsDouble()
    {
        if (Kind != PayloadFieldKind.Double)
            throw new InvalidOperationException("Not a Double payload value.");

        return _f64;
    }

    /// <summary>
    /// Visits the Unix milliseconds scalar payload.
    /// </summary>
    /// <returns>Milliseconds.</returns>
    /// <exception cref="InvalidOperationException">Thrown when <see cref="Kind"/> is not <see cref="PayloadFieldKind.DateTimeUnixMs"/>.</exception>
    public long AsDateTimeUnixMs()
    {
        if (Kind != PayloadFieldKind.DateTimeUnixMs)
            throw new InvalidOperationException("Not a DateTimeUnixMs payload value.");

        // DateTimeUnixMs shares the Int64 slot; the Kind check alone keeps the two from being read
        // interchangeably.
        return _i64;
    }

    /// <summary>
    /// Visits the UTF-8 string array payload.
    /// </summary>
    /// <returns>Immutable array of strings.</returns>
    /// <exception cref="InvalidOperationException">Thrown when <see cref="Kind"/> is not <see cref="PayloadFieldKind.Utf8StringArray"/>.</exception>
    public ImmutableArray<string> AsUtf8StringArray()
    {
        if (Kind != PayloadFieldKind.Utf8StringArray)
            throw new InvalidOperationException("Not a Utf8StringArray payload value.");

        // This guards a default (uninitialised) ImmutableArray, whose members throw when
        // enumerated. Callers always get a usable array, at worst Empty.
        if (!_utf8Array.IsDefault)
            return _utf8Array;

        return ImmutableArray<string>.Empty;
    }

    /// <summary>
    /// Visits the Int64 array payload.
    /// </summary>
    /// <returns>Immutable array of int64.</returns>
    /// <exception cref="InvalidOperationException">Thrown when <see cref="Kind"/> is not <see cref="PayloadFieldKind.Int64Array"/>.</exception>
    public ImmutableArray<long> AsInt64Array()
    {
        if (Kind != PayloadFieldKind.Int64Array)
            throw new InvalidOperationException("Not an Int64Array payload value.");

        // This has the same default-array guard as the string array accessor, so enumeration and
        // Length never fail.
        if (!_i64Array.IsDefault)
            return _i64Array;

        return ImmutableArray<long>.Empty;
    }

    /// <summary>
    /// Returns true if this value contains the given scalar or array element (case-sensitive for UTF-8).
    /// </summary>
    /// <param name="element">Scalar value when this instance is an array kind; otherwise equality with this payload.</param>
    /// <returns>Whether membership holds.</returns>
    public bool Contains(PayloadValue element)
    {
        // Membership applies only when an array kind gets its matching scalar. Example: ["a","b"]
        // contains Utf8String("a"), but not "A", because the comparison is ordinal. Every other
        // pairing falls back to whole-value equality: an Int64Array asked about a DateTimeUnixMs
        // value returns false because the kinds differ.
        return Kind switch
        {
            PayloadFieldKind.Utf8StringArray when element.Kind == PayloadFieldKind.Utf8String => AsUtf8StringArray().Contains(
                element.AsUtf8String(),
                StringComparer.Ordinal),
            PayloadFieldKind.Int64Array when element.Kind == PayloadFieldKind.Int64 => AsInt64Array().Contains(element.AsInt64()),
            _ => Equals(element),
        };
    }

    /// <inheritdoc />
    public bool Equals(PayloadValue other)
    {
        // Kinds must match first, so Int64(5) and DateTimeUnixMs(5) are never equal even though
        // both store 5 in the same slot.
        if (Kind != other.Kind)
            return false;

        return Kind switch
        {
            PayloadFieldKind.Utf8String => string.Equals(_utf8, other._utf8, StringComparison.Ordinal),
            PayloadFieldKind.Int64 => _i64 == other._i64,
            PayloadFieldKind.Double => _f64.Equals(other._f64),
            PayloadFieldKind.Boolean => Boolean == other.Boolean,
            PayloadFieldKind.DateTimeUnixMs => _i64 == other._i64,
            PayloadFieldKind.Utf8StringArray => AsUtf8StringArray().SequenceEqual(other.AsUtf8StringArray(), StringComparer.Ordinal),
            PayloadFieldKind.Int64Array => AsInt64Array().SequenceEqual(other.AsInt64Array()),
            _ => false,
        };
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is PayloadValue other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Kind is mixed into every hash, so Int64 and DateTimeUnixMs with the same number hash
        // apart. Arrays hash only kind and length, which stays consistent with Equals because
        // equal sequences have equal length; same-length arrays therefore collide.
        return Kind switch
        {
            PayloadFieldKind.Utf8String => HashCode.Combine(Kind, _utf8),
            PayloadFieldKind.Int64 or PayloadFieldKind.DateTimeUnixMs => HashCode.Combine(Kind, _i64),
            PayloadFieldKind.Double => HashCode.Combine(Kind, _f64),
            PayloadFieldKind.Boolean => HashCode.Combine(Kind, Boolean),
            PayloadFieldKind.Utf8StringArray => HashCode.Combine(Kind, AsUtf8StringArray().Length),
            PayloadFieldKind.Int64Array => HashCode.Combine(Kind, AsInt64Array().Length),
            _ => (byte)Kind,
        };
    }

    /// <summary>
    /// Short InvariantCulture-style display for diagnostics.
    /// </summary>
    public override string ToString()
    {
        // This is for display only and cannot be parsed back: ["a,b"] and ["a","b"] both render as
        // a,b.
        return Kind switch
        {
            PayloadFieldKind.Utf8String => _utf8 ?? string.Empty,
            PayloadFieldKind.Int64 => _i64.ToString(CultureInfo.InvariantCulture),
            PayloadFieldKind.Double => _f64.ToString(CultureInfo.InvariantCulture),
            PayloadFieldKind.Boolean => Boolean ? "true" : "false",
            PayloadFieldKind.DateTimeUnixMs => _i64.ToString(CultureInfo.InvariantCulture),
            PayloadFieldKind.Utf8StringArray => string.Join(',', AsUtf8StringArray()),
            PayloadFieldKind.Int64Array => string.Join(',', AsInt64Array()),
            _ => Kind.ToString(),
        };
    }
}
