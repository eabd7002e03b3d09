/*
 * Splits text into lowercase tokens by scanning for maximal runs of letters and digits. Text over
 * the character cap is rejected before any scan, and the scan stops with an error once the token
 * cap would be passed. Duplicates are kept in text order so callers can count term frequency.
 */
using System;
using System.Collections.Generic;
using Robotico.Result;
using Robotico.Result.Errors;

namespace BelvoNia.Model;

/// <summary>
/// Ordinal-case, Unicode-letter tokenizer producing tokens for a term-frequency <see cref="SparseVector"/> (v1).
/// </summary>
public static class SparseTextTokenizer
{
    /// <summary>
    /// Splits <paramref name="text"/> into tokens by lowercasing invariantly and taking <see cref="char.IsLetterOrDigit(char)"/> runs.
    /// </summary>
    /// <param name="text">Non-null source text.</param>
    public static Result<List<string>> TryTokenize(string text)
    {
        ArgumentNullException.ThrowIfNull(text);

        if (text.Length > SparseTextLimits.MaxCharCount)
            return Result.Error<List<string>>(VectorErrors.Argument(
                $"Text exceeds {SparseTextLimits.MaxCharCount} characters. Hint: index a truncated body."));

        // Tokens are cut from this lowercased copy, so "Foo-Bar" yields "foo" and "bar".
        var lower = text.ToLowerInvariant();
        var tokens = new List<string>();
        var start = -1;
        // The loop runs one step past the end so that i == Length acts as a final separator. For
        // "ab", start is 0 and "ab" is added at i = 2.
        for (var i = 0; i <= lower.Length; i++)
        {
            var end = i == lower.Length || !char.IsLetterOrDigit(lower[i]);
            if (!end)
            {
                if (start < 0)
                    start = i;
                continue;
            }

            if (start >= 0)
            {
                // The check runs before the add, so exactly MaxTokenCount tokens succeed. The next
                // token returns an error, not a partial list.
                if (tokens.Count + 1 > SparseTextLimits.MaxTokenCount)
                {
                    return Result.Error<List<string>>(VectorErrors.Argument(
                        $"Text exceeds {SparseTextLimits.MaxTokenCount} tokens. Hint: index a truncated body."));
                }

                tokens.Add(lower.Substring(start, i - start));
                start = -1;
            }
        }

        return Result.Success(tokens);
    }
}
