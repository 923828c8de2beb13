/*
 * Pairs a home and a guest team and applies one result to both teams' running figures. The result
 * is read from the home side: Win credits the home team, Lose the guest, and Draw both. Each call
 * counts one more match for both teams, so simulating a match twice counts it twice.
 */
using System;

[Serializable]
public class Match<T> where T : TeamModel
{
    private readonly T _homeTeam;
    private readonly T _guestTeam;

    public Match(T homeTeam, T guestTeam)
    {
        _homeTeam = homeTeam;
        _guestTeam = guestTeam;
    }

    public T HomeTeam
    {
        get { return _homeTeam; }
    }

    public T GuestTeam
    {
        get { return _guestTeam; }
    }

    public MatchResult Result { get; private set; }

    /// <summary>
    /// Without a result, or with insertRandomResult, the result is drawn at random. Both teams'
    /// figures and points are updated.
    /// </summary>
    public void SimulateMatch(MatchResult matchResult = MatchResult.None, bool insertRandomResult = false)
    {
        if (insertRandomResult || matchResult == MatchResult.None)
        {
            // Range excludes its maximum, so Lose + 1 lets it return 1 to 3, that is Win, Draw or
            // Lose, and never None.
            matchResult = (MatchResult)UnityEngine.Random.Range((int)MatchResult.Win, (int)MatchResult.Lose + 1);
        }

        Result = matchResult;
        // Both teams gain a match whatever the result.
        _homeTeam.Matches++;
        _guestTeam.Matches++;

        if (matchResult == MatchResult.Win)
        {
            AddWin(_homeTeam, _guestTeam);
        }
        else if (matchResult == MatchResult.Lose)
        {
            AddWin(_guestTeam, _homeTeam);
        }
        else
        {
            AddDraw(_homeTeam);
            AddDraw(_guestTeam);
        }
    }

    private static void AddWin(T winner, T loser)
    {
        winner.Won++;
        // The winner gains WinPoints and the loser gains nothing; in a draw each team gains
        // DrawPoints.
        winner.Points += ChampionshipParameters.WinPoints;
        loser.Lose++;
    }

    private static void AddDraw(T team)
    {
        team.Draw++;
        team.Points += ChampionshipParameters.DrawPoints;
    }
}
