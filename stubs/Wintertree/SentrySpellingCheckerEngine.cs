// Stand-in for the Wintertree Sentry spelling checker engine (outside code that can't be had
// here). Like a licence server that cannot be reached, it refuses every licence key, so no
// session opens and no word is checked: every call answers with an error code.
using System.Text;

/// <summary>
/// The spelling engine's calls. Negative results are error codes.
/// </summary>
public static class SentrySpellingCheckerEngine
{
    public const short LICENSE_KEY_ERR = -1;

    /// <summary>
    /// Sets the licence key; every key is refused.
    /// </summary>
    public static int SetKey(int key)
    {
        return LICENSE_KEY_ERR;
    }

    public static short OpenSession()
    {
        return LICENSE_KEY_ERR;
    }

    public static short CloseSession(short sessionId)
    {
        return LICENSE_KEY_ERR;
    }

    public static short OpenLex(short sessionId, string path, int size)
    {
        return LICENSE_KEY_ERR;
    }

    public static short CloseLex(short sessionId, short lexId)
    {
        return LICENSE_KEY_ERR;
    }

    public static short CheckWord(short sessionId, string word, ref StringBuilder otherWord)
    {
        return LICENSE_KEY_ERR;
    }

    public static short GetMinSuggestDepth()
    {
        return LICENSE_KEY_ERR;
    }

    public static short Suggest(short sessionId, string word, short depth, out string[] suggestions, out short[] scores,
                                int maxSuggestions)
    {
        suggestions = new string[0];
        scores = new short[0];
        return LICENSE_KEY_ERR;
    }
}
