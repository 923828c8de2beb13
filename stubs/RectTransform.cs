// Stand-in for the engine's RectTransform: the scale of a UI element.
namespace UnityEngine
{
    public class RectTransform
    {
        private Vector3 _localScale = new Vector3(1f, 1f, 1f);

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }
    }
}
