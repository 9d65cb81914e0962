// Stand-in for UnityEngine's Physics, RaycastHit and Collider/BoxCollider: colliders are state only
// (nothing is simulated), so rays hit nothing.

namespace UnityEngine
{
    public static partial class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
    }

    // A collider is only state here (enabled, box size): nothing is simulated against it.
    public partial class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public partial class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
    }

    public partial struct RaycastHit
    {
        public Transform transform { get { return null; } }
    }
}
