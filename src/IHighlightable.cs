/// <summary>
/// Lets a view emphasise or restore one of its parts by index. MatchView uses 0 for the home side
/// and 1 for the guest.
/// </summary>
public interface IHighlightable
{
    void Highlight(int index);

    void UnHighlight(int index);
}
