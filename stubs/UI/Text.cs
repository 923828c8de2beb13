// Stand-in for the engine's UI Text: what a label shows, its colour and font size.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        private string _text = string.Empty;
        private Color _color = new Color(0f, 0f, 0f);
        private int _fontSize = 14;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }
    }
}
