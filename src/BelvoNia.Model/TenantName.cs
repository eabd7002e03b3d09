using System;
using Robotico.Result;

namespace BelvoNia.Model;

/// <summary>
/// Validated tenant identifier (UTF-8, length-bound per storage grammar).
/// </summary>
public readonly struct TenantName : IEquatable<TenantName>
{
    /// <summary>
    /// Initializes a tenant name from an already-validated value.
    /// </summary>
    /// <param name="value">UTF-8 tenant label.</param>
    public TenantName(string value)
    {
        // The constructor does no trimming or length check; TryCreate is the only path that
        // enforces them.
        Value = value;
    }

    /// <summary>
    /// The validated UTF-8 tenant identifier string.
    /// </summary>
    public string Value { get; }

    /// <summary>
    /// Parses a non-empty string up to the maximum length (256) for tenant segments.
    /// </summary>
    /// <param name="name">Candidate tenant id.</param>
    /// <returns>Success or <see cref="Robotico.Result.Result{TResult}.Error"/> with <see cref="VectorErrors.Argument"/>.</returns>
    public static Result<TenantName> TryCreate(string name)
    {
        // IsNullOrWhiteSpace also covers null, so a null name returns an error result instead of
        // throwing.
        if (string.IsNullOrWhiteSpace(name))
            return Result.Error<TenantName>(VectorErrors.Argument("Tenant name must be non-empty. Hint: use a stable UTF-8 identifier such as 'acme'."));

        // Trimming happens before the length check, so "  acme  " is stored as "acme" and padding
        // never counts toward the limit.
        var trimmed = name.Trim();
        // The limit is in UTF-16 chars, not UTF-8 bytes. Example: 256 non-ASCII chars pass here
        // but take more than 256 bytes in UTF-8.
        if (trimmed.Length > 256)
            return Result.Error<TenantName>(
                VectorErrors.Argument(
                    $"Tenant name length {trimmed.Length} exceeds 256. Hint: shorten the name."));

        return Result.Success(new TenantName(trimmed));
    }

    /// <inheritdoc />
    public bool Equals(TenantName other) => string.Equals(Value, other.Value, StringComparison.Ordinal);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is TenantName other && Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Value);

    /// <summary>
    /// Returns the validated tenant string.
    /// </summary>
    /// <returns>Same value as <see cref="Value"/>.</returns>
    public override string ToString() => Value;

    /// <summary>
    /// Compares two tenant names using ordinal string equality (same as <see cref="Equals(TenantName)"/>).
    /// </summary>
    /// <param name="left">Left-hand name.</param>
    /// <param name="right">Right-hand name.</param>
    /// <returns><see langword="true"/> if the validated strings match exactly.</returns>
    public static bool operator ==(TenantName left, TenantName right) => left.Equals(right);

    /// <summary>
    /// Compares two tenant names for inequality (negation of <see cref="op_Equality(TenantName, TenantName)"/>).
    /// </summary>
    /// <param name="left">Left-hand name.</param>
    /// <param name="right">Right-hand name.</param>
    /// <returns><see langword="true"/> if the validated strings differ.</returns>
    public static bool operator !=(TenantName left, TenantName right) => !left.Equals(right);
}
