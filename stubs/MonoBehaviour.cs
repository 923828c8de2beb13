// Stand-in for the engine's MonoBehaviour; enabled stands for the engine's Behaviour.enabled.
namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }
}
