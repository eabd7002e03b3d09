/*
 * Holds a per-collection cap on ANN-resident bytes, where 0 means no cap. TryCreate is the
 * validating path: it returns an argument error for negative values instead of throwing.
 */
namespace BelvoNia.Model;
using Robotico.Result;
using Robotico.Result.Errors;

public sealed class CollectionMemoryBudget
{
    public CollectionMemoryBudget(long maxAnnResidentBytes = 0)
    {
        this.MaxAnnResidentBytes = maxAnnResidentBytes;
    }
    public static Result<CollectionMemoryBudget> TryCreate(long maxAnnResidentBytes = 0)
    {
        if (maxAnnResidentBytes < 0)
            return Result.Error<CollectionMemoryBudget>(VectorErrors.Argument(
                "MaxAnnResidentBytes must be ≥ 0 (0 = unlimited)."));
        return Result.Success(new CollectionMemoryBudget(maxAnnResidentBytes));
    }
    /// <summary>
    /// Shared instance with a cap of 0, the no-limit value.
    /// </summary>
    public static CollectionMemoryBudget Unlimited { get; } = new CollectionMemoryBudget(0);
    public long MaxAnnResidentBytes { get; }
}
