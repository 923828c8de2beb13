/// <summary>
/// Forwards highlight and unhighlight requests to any IHighlightable, passing the index on
/// unchanged.
/// </summary>
public static class UIUtil
{
    public static void HighlightTarget(IHighlightable target, int index)
    {
        target.Highlight(index);
    }

    public static void UnHighlightTarget(IHighlightable target, int index)
    {
        target.UnHighlight(index);
    }
}
