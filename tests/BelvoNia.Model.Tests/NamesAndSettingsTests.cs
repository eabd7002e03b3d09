/*
 * Checks that tenant and collection names are trimmed, compared case-sensitively and limited to
 * 256 characters, and that the settings factories keep the values they are given. Invalid settings
 * fail with the Argument code: negative, NaN, infinite, or outside their allowed range. Results
 * are unwrapped with Check.Ok, and failures are matched by error code with Check.Fails.
 */
using static BelvoNia.Model.Tests.Check;

namespace BelvoNia.Model.Tests;

public class NamesAndSettingsTests
{
    [Fact]
    public void Names_are_trimmed_and_compared_ordinally()
    {
        // Both sides are unwrapped names, so trimming " acme " must give a value equal to "acme".
        Assert.True(Ok(TenantName.TryCreate(" acme ")) == Ok(TenantName.TryCreate("acme")));
        // Only the case differs, and the names still compare unequal, so the comparison is
        // ordinal.
        Assert.True(Ok(TenantName.TryCreate("acme")) != Ok(TenantName.TryCreate("Acme")));
        Assert.Equal("chunks", Ok(CollectionName.TryCreate(" chunks\t")).Value);
        Assert.True(Ok(CollectionName.TryCreate("chunks")) != Ok(CollectionName.TryCreate("Chunks")));
    }

    [Fact]
    public void Names_must_be_non_blank_and_at_most_256_characters()
    {
        // 256 characters is accepted and 257 fails, so the bound is inclusive.
        Ok(TenantName.TryCreate(new string('t', 256)));
        Fails("Argument", TenantName.TryCreate(" "));
        Fails("Argument", TenantName.TryCreate(new string('t', 257)));
        Ok(CollectionName.TryCreate(new string('c', 256)));
        Fails("Argument", CollectionName.TryCreate(""));
        Fails("Argument", CollectionName.TryCreate(new string('c', 257)));
    }

    [Fact]
    public void Settings_keep_valid_values()
    {
        // Each argument is passed by name so the tuple below can check every property against the
        // value it came from.
        var budgets = Ok(TenantBudgets.TryCreate(maxRamBytes: 1024, maxQps: 2.5, maxStorageBytes: 4096, defaultTtlMilliseconds: 60_000, maxConcurrentOps: 8));
        Assert.Equal((1024L, 2.5, 4096L, 60_000L, 8), (budgets.MaxRamBytes, budgets.MaxQps, budgets.MaxStorageBytes, budgets.DefaultTtlMilliseconds, budgets.MaxConcurrentOps));
        Assert.Equal(512, Ok(CollectionMemoryBudget.TryCreate(512)).MaxAnnResidentBytes);
        // A k1 of 0 and a b of 1 both pass, so these ends of their ranges are inclusive.
        var bm25 = Ok(VectorBm25Parameters.TryCreate(k1: 0, b: 1));
        Assert.Equal((0f, 1f), (bm25.K1, bm25.B));
        Assert.Equal(VectorFusionKind.Rrf, VectorHybridOptions.Default.Fusion);
    }

    [Fact]
    public void Settings_reject_negative_nan_and_out_of_range_values()
    {
        // Each call names one argument and leaves the rest at their defaults.
        Fails("Argument", TenantBudgets.TryCreate(maxRamBytes: -1));
        Fails("Argument", TenantBudgets.TryCreate(maxQps: -1));
        Fails("Argument", TenantBudgets.TryCreate(maxQps: double.NaN));
        // Infinity fails even though it is not negative.
        Fails("Argument", TenantBudgets.TryCreate(maxQps: double.PositiveInfinity));
        Fails("Argument", TenantBudgets.TryCreate(maxStorageBytes: -1));
        Fails("Argument", TenantBudgets.TryCreate(defaultTtlMilliseconds: -1));
        Fails("Argument", TenantBudgets.TryCreate(maxConcurrentOps: -1));
        Fails("Argument", CollectionMemoryBudget.TryCreate(-1));
        Fails("Argument", VectorBm25Parameters.TryCreate(k1: -0.1f));
        Fails("Argument", VectorBm25Parameters.TryCreate(k1: float.NaN));
        Fails("Argument", VectorBm25Parameters.TryCreate(k1: float.PositiveInfinity));
        Fails("Argument", VectorBm25Parameters.TryCreate(b: -0.1f));
        // A b of 1.1 fails while 1 passes, so b must lie within 0 to 1.
        Fails("Argument", VectorBm25Parameters.TryCreate(b: 1.1f));
        Fails("Argument", VectorBm25Parameters.TryCreate(b: float.NaN));
    }
}
