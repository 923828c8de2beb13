/*
 * Fixed tournament sizes and scoring values read by Championship, Group and GroupView, plus the
 * PlayerPrefs key for the pending match result.
 */
using UnityEngine;

public static class ChampionshipParameters
{
    //Constant parameters
    public static readonly int MaxTeamLevel = 3;
    public static readonly int TeamsInMatchCount = 2;
    public static readonly int Groups = 8;
    public static readonly int TeamsInGroup = 4;
    public static readonly int TeamsInGroupToPlayOff = 2;
    public static readonly int WinPoints = 3;
    public static readonly int DrawPoints = 1;
    public static readonly int PlayOffStages = 4;

    public static readonly string LastMatchResultSaveKey = "lastMatchResult";

    //Calculated parameters
    public static int InGroupMatches
    {
        // Sizes each group's match array. Group fills one slot per team pair, six for four teams,
        // so this must equal that count.
        get { return MathUtility.Factorial(TeamsInGroup) / MathUtility.Factorial(TeamsInGroup - TeamsInMatchCount) / MathUtility.Factorial(TeamsInMatchCount); }
    }
}
