// Stand-in for the engine's UI Image: the sprite it shows and its RectTransform.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        private readonly RectTransform _rectTransform = new RectTransform();
        private Sprite _sprite;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public RectTransform rectTransform
        {
            get { return _rectTransform; }
        }
    }
}
