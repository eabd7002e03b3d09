using Robotico.Result;

namespace BelvoNia.Model;

/// <summary>
/// Per-tenant resource caps enforced at boundaries; violations produce <see cref="VectorErrors.Budget"/> results.
/// </summary>
public sealed class TenantBudgets
{
    /// <summary>
    /// Shared cap set that never rejects (zero limits).
    /// </summary>
    public static TenantBudgets Unlimited { get; } = new(maxRamBytes: 0, maxQps: 0, maxStorageBytes: 0, defaultTtlMilliseconds: 0, maxConcurrentOps: 0);

    /// <summary>
    /// Creates a budget record with strict non-negative limits.
    /// </summary>
    /// <param name="maxRamBytes">Maximum RAM bytes attributed to this tenant (0 = unlimited).</param>
    /// <param name="maxQps">Maximum operations per second (0 = unlimited; reserved for future policy).</param>
    /// <param name="maxStorageBytes">Maximum WAL/snapshot bytes (0 = unlimited; reserved).</param>
    /// <param name="defaultTtlMilliseconds">Tenant-wide default TTL for point reads when per-point TTL is negative (0 = none).</param>
    /// <param name="maxConcurrentOps">Maximum concurrent mutable operations (0 = unlimited).</param>
    /// <returns>Success or <see cref="VectorErrors.Argument"/>.</returns>
    public static Result<TenantBudgets> TryCreate(
        long maxRamBytes = 0,
        double maxQps = 0,
        long maxStorageBytes = 0,
        long defaultTtlMilliseconds = 0,
        int maxConcurrentOps = 0)
    {
        // Zero means unlimited or none for every cap, so only negative values are rejected.
        if (maxRamBytes < 0)
            return Result.Error<TenantBudgets>(VectorErrors.Argument("MaxRamBytes must be ≥ 0 (0 = unlimited)."));

        // The explicit NaN check is needed because NaN < 0 is false. Positive infinity is also
        // refused, so "unlimited" must be written as 0.
        if (maxQps < 0 || double.IsNaN(maxQps) || double.IsInfinity(maxQps))
            return Result.Error<TenantBudgets>(VectorErrors.Argument("MaxQps must be finite and ≥ 0 (0 = unlimited)."));

        if (maxStorageBytes < 0)
            return Result.Error<TenantBudgets>(VectorErrors.Argument("MaxStorageBytes must be ≥ 0 (0 = unlimited)."));

        // A negative value is rejected at this level; 0 means no tenant default TTL.
        if (defaultTtlMilliseconds < 0)
            return Result.Error<TenantBudgets>(VectorErrors.Argument("DefaultTtlMilliseconds must be ≥ 0 (0 = no tenant TTL)."));

        if (maxConcurrentOps < 0)
            return Result.Error<TenantBudgets>(VectorErrors.Argument("MaxConcurrentOps must be ≥ 0 (0 = unlimited)."));

        // Checks run in parameter order, so only the first invalid argument is reported.
        return Result.Success(
            new TenantBudgets(
                maxRamBytes,
                maxQps,
                maxStorageBytes,
                defaultTtlMilliseconds,
                maxConcurrentOps));
    }

    /// <summary>
    /// Creates a budget record without validation (use <see cref="TryCreate"/> at boundaries).
    /// </summary>
    public TenantBudgets(
        long maxRamBytes = 0,
        double maxQps = 0,
        long maxStorageBytes = 0,
        long defaultTtlMilliseconds = 0,
        int maxConcurrentOps = 0)
    {
        // The constructor stores values as given, with no range checks; Unlimited is built through
        // it using all zeros.
        MaxRamBytes = maxRamBytes;
        MaxQps = maxQps;
        MaxStorageBytes = maxStorageBytes;
        DefaultTtlMilliseconds = defaultTtlMilliseconds;
        MaxConcurrentOps = maxConcurrentOps;
    }

    /// <summary>Optional RAM cap for namespace RAM accounting.</summary>
    public long MaxRamBytes { get; }

    /// <summary>Optional per-tenant QPS cap (reserved; pool-level enforcement is on <see cref="VectorOptions"/>).</summary>
    public double MaxQps { get; }

    /// <summary>Optional per-tenant storage ceiling (reserved).</summary>
    public long MaxStorageBytes { get; }

    /// <summary>Tenant default TTL when a point specifies a negative TTL sentinel (0 = global/none).</summary>
    public long DefaultTtlMilliseconds { get; }

    /// <summary>Optional concurrent mutable operation cap (per tenant channel or burst limiter).</summary>
    public int MaxConcurrentOps { get; }
}
