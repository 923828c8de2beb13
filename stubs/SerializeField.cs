// Stand-in for the engine's SerializeField attribute: marks a private field that a scene or asset fills.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
