// Stand-in for the Wintertree Sentry spelling checker engine (outside code that can't be had
// here). It keeps sessions of open lexicons, each lexicon a plain word list (one word a line),
// checks words against them and suggests the lexicon words that are a few edits away.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// The spelling engine: sessions, lexicons, word checks and suggestions. Negative results are
/// error codes; CheckWord answers 0 for a word found and 1 (misspelled) for a word not found.
/// </summary>
public static class SentrySpellingCheckerEngine
{
    public const short OK_RSLT = 0;
    public const short MISSPELLED_WORD_RSLT = 1;
    public const short INVALID_SESSION_ERR = -2;
    public const short FILE_OPEN_ERR = -5;
    public const short INVALID_LEX_ERR = -8;

    /// <summary>
    /// The suggestion depth is the largest number of single edits (a letter inserted, removed,
    /// changed, or two letters swapped) between a word and a suggestion.
    /// </summary>
    private const short MIN_SUGGEST_DEPTH = 2;

    private static readonly object s_Lock = new object();
    private static readonly Dictionary<short, Dictionary<short, HashSet<string>>> s_Sessions =
        new Dictionary<short, Dictionary<short, HashSet<string>>>();
    private static short s_NextSessionId;
    private static short s_NextLexId;

    /// <summary>
    /// Sets the licence key; every key is accepted.
    /// </summary>
    public static int SetKey(int key)
    {
        return OK_RSLT;
    }

    /// <summary>
    /// Opens a session with no lexicons and returns its id.
    /// </summary>
    public static short OpenSession()
    {
        lock (s_Lock)
        {
            short sessionId = s_NextSessionId++;
            s_Sessions[sessionId] = new Dictionary<short, HashSet<string>>();
            return sessionId;
        }
    }

    /// <summary>
    /// Closes a session and its lexicons.
    /// </summary>
    public static short CloseSession(short sessionId)
    {
        lock (s_Lock)
        {
            return s_Sessions.Remove(sessionId) ? OK_RSLT : INVALID_SESSION_ERR;
        }
    }

    /// <summary>
    /// Opens a word-list lexicon in a session and returns its id.
    /// </summary>
    /// <param name="sessionId">The session.</param>
    /// <param name="path">The lexicon file: one word a line.</param>
    /// <param name="size">The expected number of words (a hint; 0 for none).</param>
    public static short OpenLex(short sessionId, string path, int size)
    {
        HashSet<string> words;
        try
        {
            words = new HashSet<string>(File.ReadAllLines(path).Select(line => line.Trim()).Where(line => line.Length > 0),
                                        StringComparer.Ordinal);
        }
        catch (IOException)
        {
            return FILE_OPEN_ERR;
        }
        catch (UnauthorizedAccessException)
        {
            return FILE_OPEN_ERR;
        }

        lock (s_Lock)
        {
            Dictionary<short, HashSet<string>> lexicons;
            if (!s_Sessions.TryGetValue(sessionId, out lexicons))
            {
                return INVALID_SESSION_ERR;
            }
            short lexId = s_NextLexId++;
            lexicons[lexId] = words;
            return lexId;
        }
    }

    /// <summary>
    /// Closes one lexicon of a session.
    /// </summary>
    public static short CloseLex(short sessionId, short lexId)
    {
        lock (s_Lock)
        {
            Dictionary<short, HashSet<string>> lexicons;
            if (!s_Sessions.TryGetValue(sessionId, out lexicons))
            {
                return INVALID_SESSION_ERR;
            }
            return lexicons.Remove(lexId) ? OK_RSLT : INVALID_LEX_ERR;
        }
    }

    /// <summary>
    /// Checks a word against the session's lexicons. A word is found as written, or in lower case
    /// when it is capitalized or all capitals (so "The" and "THE" match "the", but "paris" does
    /// not match "Paris"). Words with digits are not checked.
    /// </summary>
    /// <param name="otherWord">Receives the replacement of an auto-change word; left empty here.</param>
    public static short CheckWord(short sessionId, string word, ref StringBuilder otherWord)
    {
        lock (s_Lock)
        {
            Dictionary<short, HashSet<string>> lexicons;
            if (!s_Sessions.TryGetValue(sessionId, out lexicons))
            {
                return INVALID_SESSION_ERR;
            }
            if (word.Length == 0 || word.Any(char.IsDigit))
            {
                return OK_RSLT;
            }
            string normalized = Normalize(word);
            string lower = normalized.ToLowerInvariant();
            bool lowerAllowed = normalized.Substring(1).ToLowerInvariant() == normalized.Substring(1) ||
                                normalized.ToUpperInvariant() == normalized;
            foreach (HashSet<string> words in lexicons.Values)
            {
                if (words.Contains(normalized) || (lowerAllowed && words.Contains(lower)))
                {
                    return OK_RSLT;
                }
            }
            return MISSPELLED_WORD_RSLT;
        }
    }

    /// <summary>
    /// Returns the smallest suggestion depth worth searching.
    /// </summary>
    public static short GetMinSuggestDepth()
    {
        return MIN_SUGGEST_DEPTH;
    }

    /// <summary>
    /// Suggests the lexicon words nearest to a word, nearest first, at most <paramref name="depth"/>
    /// edits away, letter case aside (so "paris" gets "Paris"). A suggestion is capitalized like the
    /// word (first letter or all capitals).
    /// </summary>
    /// <param name="suggestions">Receives the suggested words.</param>
    /// <param name="scores">Receives each suggestion's edit count.</param>
    /// <param name="maxSuggestions">The most suggestions to return.</param>
    public static short Suggest(short sessionId, string word, short depth, out string[] suggestions, out short[] scores,
                                int maxSuggestions)
    {
        suggestions = new string[0];
        scores = new short[0];
        lock (s_Lock)
        {
            Dictionary<short, HashSet<string>> lexicons;
            if (!s_Sessions.TryGetValue(sessionId, out lexicons))
            {
                return INVALID_SESSION_ERR;
            }

            string normalized = Normalize(word);
            string lower = normalized.ToLowerInvariant();
            var nearest = lexicons.Values.SelectMany(words => words)
                                  .Distinct()
                                  .Select(candidate => new { Word = candidate, Distance = EditDistance(lower, candidate.ToLowerInvariant()) })
                                  .Where(candidate => candidate.Word != normalized && candidate.Distance <= depth)
                                  .OrderBy(candidate => candidate.Distance)
                                  .ThenBy(candidate => candidate.Word, StringComparer.Ordinal)
                                  .Take(maxSuggestions)
                                  .ToList();

            suggestions = nearest.Select(candidate => MatchCase(word, candidate.Word)).ToArray();
            scores = nearest.Select(candidate => (short)candidate.Distance).ToArray();
            return OK_RSLT;
        }
    }

    /// <summary>
    /// Treats typographic apostrophes as the plain one the lexicons use.
    /// </summary>
    private static string Normalize(string word)
    {
        return word.Replace('\u2019', '\'').Replace((char)146, '\'');
    }

    /// <summary>
    /// Capitalizes a suggestion the way the checked word is: all capitals, or a capital first letter.
    /// </summary>
    private static string MatchCase(string word, string suggestion)
    {
        if (word.Length > 1 && word.ToUpperInvariant() == word)
        {
            return suggestion.ToUpperInvariant();
        }
        if (char.IsUpper(word[0]))
        {
            return char.ToUpperInvariant(suggestion[0]) + suggestion.Substring(1);
        }
        return suggestion;
    }

    /// <summary>
    /// The number of single-letter insertions, deletions, substitutions and swaps of two
    /// neighbouring letters that turn one word into the other.
    /// </summary>
    private static int EditDistance(string a, string b)
    {
        int[,] d = new int[a.Length + 1, b.Length + 1];
        for (int i = 0; i <= a.Length; i++)
        {
            d[i, 0] = i;
        }
        for (int j = 0; j <= b.Length; j++)
        {
            d[0, j] = j;
        }
        for (int i = 1; i <= a.Length; i++)
        {
            for (int j = 1; j <= b.Length; j++)
            {
                int cost = a[i - 1] == b[j - 1] ? 0 : 1;
                d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + cost);
                if (i > 1 && j > 1 && a[i - 1] == b[j - 2] && a[i - 2] == b[j - 1])
                {
                    d[i, j] = Math.Min(d[i, j], d[i - 2, j - 2] + 1);
                }
            }
        }
        return d[a.Length, b.Length];
    }
}
