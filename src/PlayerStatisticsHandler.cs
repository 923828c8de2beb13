/*
 * Counts championship victories across runs in PlayerPrefs. A key never set reads 0, so the first
 * victory stores 1.
 */
using UnityEngine;

public static class PlayerStatisticsHandler
{
    private static readonly string TournamentVictoriesSaveKey = "tournamentVictories";

    public static void IncrementTournamentVictories()
    {
        PlayerPrefs.SetInt(TournamentVictoriesSaveKey, PlayerPrefs.GetInt(TournamentVictoriesSaveKey) + 1);
    }
}
