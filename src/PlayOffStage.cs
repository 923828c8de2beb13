using System;

[Serializable]
public class PlayOffStage<T> where T : TeamModel
{
    private readonly Match<T>[] _matches;

    /// <summary>
    /// With stage info the teams come ranked, so the first meets the last; otherwise neighbours
    /// meet, so the winners of two neighbouring matches meet in the next stage.
    /// </summary>
    public PlayOffStage(T[] teams, bool includeStageInfo = false)
    {
        _matches = new Match<T>[teams.Length / 2];

        for (var i = 0; i < _matches.Length; i++)
        {
            _matches[i] = includeStageInfo
                ? new Match<T>(teams[i], teams[teams.Length - 1 - i])
                : new Match<T>(teams[2 * i], teams[2 * i + 1]);
        }
    }

    public Match<T>[] Matches
    {
        get { return _matches; }
    }
}
