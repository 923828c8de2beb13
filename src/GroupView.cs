/*
 * UI for one group table: a label and one TeamInGroupView row per team slot. Each row writes its
 * stats into Text fields and toggles a highlight on its name and icon. Colour, font-size delta and
 * icon scale come from UIController.Instance. IsHighlighted records the state, so the font change
 * is applied only once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GroupView : MonoBehaviour
{
    [SerializeField]
    private Text _groupLabel;

    /// <summary>
    /// Championship.UpdateGroupView reads rows 0..TeamsInGroup-1, so the inspector array needs at
    /// least that many.
    /// </summary>
    [SerializeField]
    private TeamInGroupView[] _teamsInGroup = new TeamInGroupView[ChampionshipParameters.TeamsInGroup];

    public TeamInGroupView[] TeamsInGroup
    {
        get { return _teamsInGroup; }
    }
    public Text GroupLabel
    {
        get { return _groupLabel; }
    }

    [Serializable]
    public class TeamInGroupView : IHighlightable
    {
        [SerializeField]
        private Text _positionHolder;

        [SerializeField]
        private Image _iconHolder;

        [SerializeField]
        private Text _nameHolder;

        [SerializeField]
        private Text _matchesHolder;

        [SerializeField]
        private Text _winsHolder;

        [SerializeField]
        private Text _drawsHolder;

        [SerializeField]
        private Text _losesHolder;

        [SerializeField]
        private Text _pointsHolder;

        public bool IsHighlighted { get; set; }

        public void SetPosition(int position)
        {
            _positionHolder.text = position.ToString();
        }

        public void SetIcon(Sprite icon)
        {
            _iconHolder.sprite = icon;
        }

        public void SetName(string name)
        {
            _nameHolder.text = name;
        }

        public void SetMatches(int matches)
        {
            _matchesHolder.text = matches.ToString();
        }

        public void SetWins(int wins)
        {
            _winsHolder.text = wins.ToString();
        }

        public void SetDraws(int draws)
        {
            _drawsHolder.text = draws.ToString();
        }

        public void SetLoses(int loses)
        {
            _losesHolder.text = loses.ToString();
        }

        public void SetPoints(int points)
        {
            _pointsHolder.text = points.ToString();
        }

        /// <summary>
        /// Returning early when already highlighted keeps the font from growing by a second delta.
        /// </summary>
        public void Highlight(int index)
        {
            if (IsHighlighted)
            {
                return;
            }

            HighlightField(_nameHolder);
            HighlightIcon(_iconHolder);
            IsHighlighted = true;
        }

        /// <summary>
        /// Runs without checking IsHighlighted, so it should only be called on a highlighted row,
        /// or the font shrinks by one delta.
        /// </summary>
        public void UnHighlight(int index)
        {
            UnHighlightField(_nameHolder);
            UnHighlightIcon(_iconHolder);
            IsHighlighted = false;
        }

        private void HighlightField(Text field)
        {
            field.color = UIController.Instance.HighlightColor;
            field.fontSize += UIController.Instance.HighlightFontSizeDelta;
        }

        private void UnHighlightField(Text field)
        {
            field.color = UIController.Instance.DefaultColor;
            field.fontSize -= UIController.Instance.HighlightFontSizeDelta;
        }

        private void HighlightIcon(Image icon)
        {
            var defaultScale = icon.rectTransform.localScale;
            var scaleFactor = UIController.Instance.HighlightIconScaleFactor;

            // Multiplies the current x and y scale. The two-argument Vector3 constructor sets z to
            // 0.
            icon.rectTransform.localScale = new Vector3(defaultScale.x * scaleFactor, defaultScale.y * scaleFactor);
        }

        private void UnHighlightIcon(Image icon)
        {
            // Resets x and y to exactly 1 rather than dividing by the factor, so a starting scale
            // other than 1 is not restored.
            icon.rectTransform.localScale = new Vector3(1f, 1f);
        }
    }
}
