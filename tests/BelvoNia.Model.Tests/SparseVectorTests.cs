/*
 * Checks that text is tokenized into lowercase words and counted into a sparse vector. Text over
 * the size limits and invalid explicit terms fail with Argument.
 */
using static BelvoNia.Model.Tests.Check;

namespace BelvoNia.Model.Tests;

public class SparseVectorTests
{
    [Fact]
    public void Text_becomes_lowercase_term_frequencies()
    {
        Assert.Equal(["héllo", "wörld42", "héllo"], Ok(SparseTextTokenizer.TryTokenize("Héllo, wörld42! HÉLLO")));

        // Case folds "The"/"the" and "cat"/"CAT" together, giving the=2, cat=2, saw=1: three terms
        // summing to 5. Looking up "The" misses because the stored terms are lowercase.
        var vector = Ok(SparseVector.TryFromText("The cat saw the CAT."));

        Assert.True(vector.TryGetWeight("cat", out var cat));
        Assert.Equal(2f, cat);
        Assert.False(vector.ContainsTerm("The"));
        Assert.Equal(3, vector.TermCount);
        Assert.Equal(5f, vector.WeightSum);
    }

    [Fact]
    public void Oversized_text_and_invalid_terms_are_rejected()
    {
        Fails("Argument", SparseVector.TryFromText(string.Concat(Enumerable.Repeat("a ", SparseTextLimits.MaxTokenCount + 1))));
        Fails("Argument", SparseVector.TryFromText(new string('a', SparseTextLimits.MaxCharCount + 1)));
        Fails("Argument", SparseVector.TryCreate([("cat", 1f), (" cat ", 2f)]));
        Fails("Argument", SparseVector.TryCreate([(" ", 1f)]));
        Fails("Argument", SparseVector.TryCreate([("cat", 0f)]));
    }
}
