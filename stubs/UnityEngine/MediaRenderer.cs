// Stand-in for UnityEngine's Renderer and MeshRenderer: materials (shared, and the per-renderer copies handed
// out by material/materials), the enabled switch and the property block.
// Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];

        // The copies this renderer made through material/materials (not serialized: a clone makes its own).
        readonly HashSet<Material> m_Instances = new HashSet<Material>();
        readonly PropertyValues m_Block = new PropertyValues();

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public bool isVisible { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                else m_Materials = (Material[])m_Materials.Clone();
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        // The first material, replaced by this renderer's own copy on first access (the shared one is left as is).
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0 || m_Materials[0] == null) return null;
                m_Materials[0] = OwnCopy(m_Materials[0]);
                return m_Materials[0];
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                {
                    if (m_Materials[i] != null) m_Materials[i] = OwnCopy(m_Materials[i]);
                }
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        Material OwnCopy(Material shared)
        {
            if (m_Instances.Contains(shared)) return shared;
            Material copy = new Material(shared);
            copy.name = shared.name + " (Instance)";
            m_Instances.Add(copy);
            return copy;
        }

        // Stores a copy of the block's values; null clears them.
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null) m_Block.Clear();
            else m_Block.CopyFrom(properties.m_Values);
        }

        // Fills dest with the values last set (dest's own values are replaced).
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.m_Values.CopyFrom(m_Block);
        }
    }

    public partial class MeshRenderer : Renderer
    {
    }
}
