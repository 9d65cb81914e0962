// Stand-in for UnityEngine's Mesh, MeshFilter and Font: empty asset/component types (nothing is drawn).

namespace UnityEngine
{
    public sealed partial class Mesh : Object
    {
    }

    public sealed partial class MeshFilter : Component
    {
    }

    public sealed partial class Font : Object
    {
        public Font() { }
    }
}
