/*
 * Shows one match on the screen: team names, icons, the result text and a mask over the team that
 * is out. Highlighting recolours a name, enlarges its font and scales its icon, using the settings
 * in UIController.Instance. That instance must exist before Highlight or UnHighlight is called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One match on the screen; index 0 is the home team and 1 the guest. Each side remembers whether
/// it is highlighted, so repeated calls change it only once.
/// </summary>
public class MatchView : MonoBehaviour, IHighlightable
{
    [SerializeField]
    private Image _homeTeamIconHolder;

    [SerializeField]
    private Image _guestTeamIconHolder;

    [SerializeField]
    private Text _homeTeamNameHolder;

    [SerializeField]
    private Text _guestTeamNameHolder;

    [SerializeField]
    private Text _resultHolder;

    [SerializeField]
    private Image _homeTeamMask;

    [SerializeField]
    private Image _guestTeamMask;

    /// <summary>
    /// One flag per side, where index 0 is home and 1 is guest. Each flag lets Highlight and
    /// UnHighlight apply their change only once.
    /// </summary>
    private readonly bool[] _highlighted = new bool[ChampionshipParameters.TeamsInMatchCount];

    public void SetHomeTeamIcon(Sprite icon)
    {
        _homeTeamIconHolder.sprite = icon;
    }

    public void SetGuestTeamIcon(Sprite icon)
    {
        _guestTeamIconHolder.sprite = icon;
    }

    public void SetHomeTeamName(string name)
    {
        _homeTeamNameHolder.text = name;
    }

    public void SetGuestTeamName(string name)
    {
        _guestTeamNameHolder.text = name;
    }

    public void SetMatchResult(MatchResult matchResult)
    {
        _resultHolder.text = matchResult.ToString();
    }

    /// <summary>
    /// Anything but a home win sends the guest through, so the mask then covers the home team.
    /// </summary>
    public void SetMask(MatchResult matchResult)
    {
        // For example, Win masks the guest, while Draw or Lose masks the home team. None clears
        // both masks.
        _homeTeamMask.enabled = (matchResult != MatchResult.None && matchResult != MatchResult.Win);
        _guestTeamMask.enabled = (matchResult == MatchResult.Win);
    }

    public void Highlight(int index)
    {
        if (_highlighted[index])
        {
            return;
        }

        var name = GetNameHolder(index);
        var icon = GetIconHolder(index);
        // The icon's current scale is multiplied by the factor, so a scale of 1 becomes 1.2 with
        // the default factor.
        var scale = icon.rectTransform.localScale;
        var scaleFactor = UIController.Instance.HighlightIconScaleFactor;

        name.color = UIController.Instance.HighlightColor;
        name.fontSize += UIController.Instance.HighlightFontSizeDelta;
        icon.rectTransform.localScale = new Vector3(scale.x * scaleFactor, scale.y * scaleFactor);
        _highlighted[index] = true;
    }

    public void UnHighlight(int index)
    {
        if (!_highlighted[index])
        {
            return;
        }

        var name = GetNameHolder(index);

        name.color = UIController.Instance.DefaultColor;
        // This subtraction undoes Highlight's increase, provided HighlightFontSizeDelta has not
        // changed in between.
        name.fontSize -= UIController.Instance.HighlightFontSizeDelta;
        // Scale returns to 1 rather than being divided by the factor.
        GetIconHolder(index).rectTransform.localScale = new Vector3(1f, 1f);
        _highlighted[index] = false;
    }

    private Text GetNameHolder(int index)
    {
        // Any index other than 0 selects the guest side.
        return (index == 0) ? _homeTeamNameHolder : _guestTeamNameHolder;
    }

    private Image GetIconHolder(int index)
    {
        return (index == 0) ? _homeTeamIconHolder : _guestTeamIconHolder;
    }
}
