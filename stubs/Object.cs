// Stand-in for the engine's UnityEngine.Object: a name, destruction and the look-up of the scene's components.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// A destroyed GameObject leaves the scene with all its components.
        /// </summary>
        public static void DestroyObject(Object obj)
        {
            GameObject.Scene.Remove(obj as GameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.Scene.SelectMany(v => v.Components).OfType<T>().ToArray();
        }
    }
}
