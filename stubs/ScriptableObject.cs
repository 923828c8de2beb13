// Stand-in for the engine's ScriptableObject: an asset that Resources loads.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
