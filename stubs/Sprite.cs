// Stand-in for the engine's Sprite: an image known by the name of its file.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
