/*
 * Holds the highlight settings read by MatchView and Program, and the holders for the champion and
 * second-place team. Awake publishes the component through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    //Singleton

    public static UIController Instance;

    /// <summary>
    /// A name shown in this colour is what ReadName marks with *.
    /// </summary>
    [SerializeField]
    private Color _highlightColor = new Color(1f, 0.8f, 0f);

    [SerializeField]
    private Color _defaultColor = new Color(1f, 1f, 1f);

    /// <summary>
    /// Highlight adds this to the font size and UnHighlight subtracts it.
    /// </summary>
    [SerializeField]
    private int _highlightFontSizeDelta = 4;

    [SerializeField]
    private float _highlightIconScaleFactor = 1.2f;

    [SerializeField]
    private Image _wonIconHolder;

    /// <summary>
    /// Program prints a champion only once this text is non-empty.
    /// </summary>
    [SerializeField]
    private Text _wonNameHolder;

    [SerializeField]
    private Image _secondPlaceIconHolder;

    [SerializeField]
    private Text _secondPlaceNameHolder;

    public Color HighlightColor
    {
        get { return _highlightColor; }
    }

    public Color DefaultColor
    {
        get { return _defaultColor; }
    }

    public int HighlightFontSizeDelta
    {
        get { return _highlightFontSizeDelta; }
    }

    public float HighlightIconScaleFactor
    {
        get { return _highlightIconScaleFactor; }
    }

    public Image WonIconHolder
    {
        get { return _wonIconHolder; }
    }

    public Text WonNameHolder
    {
        get { return _wonNameHolder; }
    }

    public Image SecondPlaceIconHolder
    {
        get { return _secondPlaceIconHolder; }
    }

    public Text SecondPlaceNameHolder
    {
        get { return _secondPlaceNameHolder; }
    }

    /// <summary>
    /// The last UIController to run Awake becomes Instance.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }
}
