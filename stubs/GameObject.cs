// Stand-in for the engine's GameObject and for what loading a scene does to it: AddComponent creates
// the component with its empty serialized references filled, then runs Awake and Start.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        private static readonly List<GameObject> _scene = new List<GameObject>();

        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            _scene.Add(this);
        }

        internal static List<GameObject> Scene
        {
            get { return _scene; }
        }

        internal List<Component> Components
        {
            get { return _components; }
        }

        /// <summary>
        /// The objects made to fill the component's references are kept on this GameObject, each
        /// named by the path of the field it fills. One destroyed in Awake gets no Start.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            var first = _components.Count;
            var component = (T)SerializedFields.Create(typeof(T), name, this);
            var added = _components.GetRange(first, _components.Count - first);

            SendMessage(added, "Awake");

            if (_scene.Contains(this))
            {
                SendMessage(added, "Start");
            }

            return component;
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
        }

        private static void SendMessage(List<Component> components, string message)
        {
            foreach (var component in components)
            {
                var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                if (method != null)
                {
                    method.Invoke(component, null);
                }
            }
        }
    }
}
