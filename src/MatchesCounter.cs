/*
 * Keeps a count of matches across runs in PlayerPrefs. A key never set reads 0, so the first call
 * stores 1.
 */
using UnityEngine;

public static class MatchesCounter
{
    private static readonly string MatchesSaveKey = "matches";

    public static void IncrementMatches()
    {
        PlayerPrefs.SetInt(MatchesSaveKey, PlayerPrefs.GetInt(MatchesSaveKey) + 1);
    }
}
