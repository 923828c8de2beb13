/*
 * Holds the match views of each knockout stage. Each array is half the size of the one before it:
 * 8, 4, 2 and then the final's 1.
 */
using UnityEngine;

public class PlayOffView : MonoBehaviour
{
    /// <summary>
    /// Program reads these field names as component paths, such as
    /// "_firstPlayOffStageMatchViews[0]".
    /// </summary>
    [SerializeField]
    private MatchView[] _firstPlayOffStageMatchViews = new MatchView[8];

    [SerializeField]
    private MatchView[] _secondPlayOffStageMatchViews = new MatchView[4];

    [SerializeField]
    private MatchView[] _quaterFinalMatchViews = new MatchView[2];

    [SerializeField]
    private MatchView[] _finalMatchView = new MatchView[1];

    public MatchView[] FirstPlayOffStageMatchViews
    {
        get { return _firstPlayOffStageMatchViews; }
    }

    public MatchView[] SecondPlayOffStageMatchViews
    {
        get { return _secondPlayOffStageMatchViews; }
    }

    public MatchView[] QuaterFinalMatchViews
    {
        get { return _quaterFinalMatchViews; }
    }

    public MatchView[] FinalMatchView
    {
        get { return _finalMatchView; }
    }
}
