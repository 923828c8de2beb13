/// <summary>
/// Seen from the home team. None is 0, the value PlayerPrefs gives when nothing was stored, and
/// marks a match that has not been played.
/// </summary>
public enum MatchResult
{
    None,
    Win,
    Draw,
    Lose
}
