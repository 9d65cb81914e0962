// Stand-in for UnityEngine.Input: there is no input device, so the pointer rests at the origin.

namespace UnityEngine
{
    public static partial class Input
    {
        public static Vector3 mousePosition { get; private set; }
    }

    public enum KeyCode
    {
        None = 0
    }
}
