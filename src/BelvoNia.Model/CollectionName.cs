/*
 * Wraps a collection name string that is compared with ordinal, case-sensitive equality. TryCreate
 * trims the name and accepts it only if it is non-blank and at most 256 characters after trimming;
 * otherwise it returns an argument error.
 */
namespace BelvoNia.Model;
using Robotico.Result;
using Robotico.Result.Errors;

public readonly struct CollectionName : IEquatable<CollectionName>
{
    public CollectionName(string value) => this.Value = value;

    public static Result<CollectionName> TryCreate(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
            return Result.Error<CollectionName>(VectorErrors.Argument(
                "Collection name must be non-empty. Hint: use a stable UTF-8 identifier such as 'chunks'."));
        // The length check and the stored value both use the trimmed text, so '  chunks  ' becomes
        // 'chunks' and the padding doesn't count toward 256.
        var trimmed = name.Trim();
        if (trimmed.Length > 256)
            return Result.Error<CollectionName>(VectorErrors.Argument(
                $"Collection name length {trimmed.Length} exceeds 256. Hint: shorten the name."));
        return Result.Success(new CollectionName(trimmed));
    }

    public string Value { get; }

    public bool Equals(CollectionName other)
        => string.Equals(this.Value, other.Value, StringComparison.Ordinal);

    public override bool Equals(object? obj)
        => obj is CollectionName other && this.Equals(other);

    /// <summary>
    /// Hashes with the same ordinal comparer that Equals uses, so names that are equal also hash
    /// alike.
    /// </summary>
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(this.Value);

    public override string ToString() => this.Value;

    public static bool operator ==(CollectionName left, CollectionName right) => left.Equals(right);

    public static bool operator !=(CollectionName left, CollectionName right) => !left.Equals(right);
}
