/*
 * Adapts particle and mesh effects placed inside NGUI panels. Awake copies every material on child
 * renderers, so changes stay per instance, and records each copy's relative render-queue step.
 * After a delay on enable, and whenever the widget's or panel's draw call queue changes,
 * RefreshDepth moves the copies just above that draw call. When needClip is set and the panel
 * clips, OnWillRenderObject swaps shaders once for clip-aware variants and writes up to two levels
 * of panel clip rectangles into the materials; OnDestroy destroys the copies.
 */
using UnityEngine;
using System.Collections.Generic;

//这个脚本负责修改粒子的使用材质，结合NGUI使用
public class CParticles : MonoBehaviour
{
    private UIPanel panel;
    private UIWidget widget;

    public List<Material> pMats = new List<Material>();
    /// <summary>
    /// One step per pMats item, matched to it by index after sorting.
    /// </summary>
    List<int> baseDepth = new List<int>();
    /// <summary>
    /// Render queue of the lowest copied material; it is set in CollectMat and read only there.
    /// </summary>
    int matMinDepth = -1;
    /// <summary>
    /// Seconds to wait after enable; 0 or less means 0.2.
    /// </summary>
    public float delayRefreshDepth = 0f;
    public int offsetDepth = 1;
    public bool needClip = false;
    public bool scale = false;
    /// <summary>
    /// Shaders are swapped only once per component, on the first clipped render.
    /// </summary>
    bool isRebuild = true;
    bool isFrist = true;
    private Material minDepthMat;
    /// <summary>
    /// Render queue the materials were last placed against; each render compares it with the
    /// current draw call to detect NGUI reordering.
    /// </summary>
    int drawLastDapth;

    void Awake()
    {
        if (ClipRange == null)
        {
            // Property IDs are static, so they are computed once and shared by all instances.
            ClipRange = new int[2] { Shader.PropertyToID("_ClipRange0"), Shader.PropertyToID("_ClipRange1") };
        }
        if (ClipArgs == null)
        {
            ClipArgs = new int[2] { Shader.PropertyToID("_ClipArgs0"), Shader.PropertyToID("_ClipArgs1") };
        }
        if (Anti == 0)
        {
            Anti = Shader.PropertyToID("antiValue");
        }
        CollectMat();
    }

    void OnEnable()
    {
        float delay = delayRefreshDepth > 0 ? delayRefreshDepth : 0.2f;
        isFrist = false;
        // The delay gives NGUI time to create its draw calls before their queues are read.
        Invoke("OnEnableHander", delay);
    }

    void OnDisable()
    {
        // References are cleared so OnEnableHander searches the parents again after the object is
        // re-enabled or moved.
        this.widget = null;
        this.panel = null;
        this.camera = null;
    }

    private void OnEnableHander()
    {
        this.GetUIElement();
        this.OnWillRenderObject();
        this.RefreshDepth();
    }

    void OnWillRenderObject()
    {
        if (widget)
        {
            if (widget.drawCall || widget.panel)
            {
                // A change in the draw call's queue, e.g. from 3001 to 3005 after depths shift,
                // triggers RefreshDepth.
                if (widget.drawCall && widget.drawCall.renderQueue != drawLastDapth)
                {
                    RefreshDepth();
                }
                else if (panel.drawCalls.Count > 0 && drawLastDapth != panel.drawCalls[0].renderQueue)
                {
                    RefreshDepth();
                }
            }
        }

        // Clipping needs the flag, a panel that clips and at least one material.
        if (!needClip) return;
        if (panel == null) return;
        if (!panel.hasClipping) return;
        if (pMats.Count == 0) return;
        ReplaceShaders();

        UIPanel p = panel;

        // The camera comes from GetUIElement's parent search; without it the viewport math is
        // skipped, although the shaders are already swapped.
        if (this.camera == null)
        {
            return;
        }
        Vector4 cr = new Vector4();
        Vector3[] corner = panel.worldCorners;
        // In NGUI, corners 0 and 2 are bottom-left and top-right; they are converted to 0..1
        // viewport space.
        Vector3 centerMax = this.camera.WorldToViewportPoint(corner[0]);
        Vector3 centerMin = this.camera.WorldToViewportPoint(corner[2]);
        Vector3 centerVector = Vector3.Lerp(centerMax, centerMin, 0.5f);

        // Counts the clip slots filled; SetClipping has two slots, so the walk stops after the
        // second clipping panel.
        int load = 0;
        while (p != null)
        {
            if (p.hasClipping)
            {
                float pAngle = 0;
                Vector3[] corners = p.worldCorners;
                Vector3 max = this.camera.WorldToViewportPoint(corners[0]);
                Vector3 min = this.camera.WorldToViewportPoint(corners[2]);
                Vector3 center = Vector3.Lerp(max, min, 0.5f);

                // cr holds the center and the half-extent in viewport units; corners at (0.2,0.3)
                // and (0.6,0.7) give center (0.4,0.5) and half-size (0.2,0.2).
                cr.x = centerVector.x;
                cr.y = centerVector.y;
                cr.z = (min.x - max.x) / 2;
                cr.w = (min.y - max.y) / 2;

                if (p != panel)
                {
                    // For a parent panel this moves the center onto that panel's own center, and
                    // its Z rotation relative to this panel becomes the clip angle.
                    Vector3 vec = centerVector - center;
                    cr.x -= vec.x;
                    cr.y -= vec.y;

                    Vector3 rot1 = panel.cachedTransform.rotation.eulerAngles;
                    Vector3 rot2 = p.cachedTransform.rotation.eulerAngles;
                    Vector3 sub = rot2 - rot1;
                    sub.x = NGUIMath.WrapAngle(sub.x);
                    sub.y = NGUIMath.WrapAngle(sub.y);
                    sub.z = NGUIMath.WrapAngle(sub.z);

                    if (Mathf.Abs(sub.x) > 0.001f || Mathf.Abs(sub.y) > 0.001f)
                    {
                        Debug.LogWarning("Panel can only be clipped properly if X and Y rotation is left at 0", panel);
                    }
                    pAngle = sub.z;
                }

                Vector2 soft = p.clipSoftness;
                // Without softness the sharpness is 1000, a hard edge; otherwise it is the clip
                // half-size over the softness, e.g. 200 / 20 gives 10.
                Vector2 sharp = new Vector2(1000f, 1000f);
                if (soft.x > 0.0f) sharp.x = p.drawCallClipRange.z / soft.x;
                if (soft.y > 0.0f) sharp.y = p.drawCallClipRange.w / soft.y;

                SetClipping(load++, cr, sharp, pAngle);
                if (load > 1) break;
            }
            p = p.parentPanel;
        }
    }

    void OnDestroy()
    {
        // Only the copies made in CollectMat are destroyed; the source shared materials are
        // untouched.
        if (pMats.Count > 0)
        {
            foreach (Material mat in pMats)
            {
                DestroyImmediate(mat);
            }
            pMats.Clear();
        }
        widget = null;
        panel = null;
        pMats = null;
    }

    void CollectMat()
    {
        pMats = new List<Material>();
        matMinDepth = 0;

        GetPRMats();
        GetMRMats();

        if (pMats.Count > 0)
        {
            // Sorting by render queue makes the steps ascend; queues 3000, 3000 and 3100 give
            // steps 0, 0 and 1.
            pMats.Sort(MatSort);
            matMinDepth = pMats[0].renderQueue;
            int lastDepth = matMinDepth;
            int curOffsetDepth = 0;
            pMats.ForEach(m =>
            {
                // The step grows by one for each new, higher queue, whatever the gap, so distinct
                // queues stay ordered but packed together.
                if (m != null && m.renderQueue > lastDepth)
                {
                    lastDepth = m.renderQueue;
                    curOffsetDepth += 1;
                }
                baseDepth.Add(curOffsetDepth);
            });
        }
    }

    void GetPRMats()
    {
        ParticleSystemRenderer[] pSystem = GetComponentsInChildren<ParticleSystemRenderer>(true);
        if (pSystem != null && pSystem.Length > 0)
        {
            // Maps each shared material to its copy, so renderers sharing a material also share
            // one copy, and pMats receives each copy once.
            Dictionary<Material, Material> cacheMats = new Dictionary<Material, Material>();
            List<Material> mats = new List<Material>();
            for (int i = 0, length = pSystem.Length; i < length; i++)
            {
                ParticleSystemRenderer particle = pSystem[i];
                if (particle)
                {
                    // Every slot is copied, so a trail material in the second slot is kept.
                    Material[] sharedMats = particle.sharedMaterials;
                    mats.Clear();
                    for (int m = 0; m < sharedMats.Length; m++)
                    {
                        Material iMat = sharedMats[m];
                        if (iMat != null)
                        {
                            if (!cacheMats.ContainsKey(iMat))
                            {
                                cacheMats.Add(iMat, new Material(iMat));
                            }
                            mats.Add(cacheMats[iMat]);
                        }
                    }
                    if (mats.Count > 0)
                    {
                        particle.materials = mats.ToArray();
                        // The first copy is also set as the main material, and a ScrollUV on the
                        // same object is moved over to it.
                        particle.material = mats[0];
                        ReplaceScrollUV(particle.gameObject, mats[0]);
                    }
                    if (scale)
                    {
                        ParticleSystem pSys = particle.GetComponent<ParticleSystem>();
                        if (pSys)
                        {
                            // With scale on, the particles follow the scale of the whole transform
                            // hierarchy, so UI scaling resizes them.
                            pSys.scalingMode = ParticleSystemScalingMode.Hierarchy;
                        }
                    }
                }
            }
            mats.Clear();
            pMats.AddRange(cacheMats.Values);
        }
    }

    private static int[] ClipRange = null;
    private static int[] ClipArgs = null;
    private static int Anti = 0;
    private Camera camera;
    void GetMRMats()
    {
        MeshRenderer[] mRenderer = GetComponentsInChildren<MeshRenderer>(true);
        if (mRenderer != null && mRenderer.Length > 0)
        {
            // A separate map from the particle pass, so a material used by both a particle and a
            // mesh renderer is copied twice.
            Dictionary<Material, Material> cacheMats = new Dictionary<Material, Material>();
            List<Material> mats = new List<Material>();
            for (int i = 0, length = mRenderer.Length; i < length; i++)
            {
                MeshRenderer mesh = mRenderer[i];
                if (mesh)
                {
                    Material[] sharedMats = mesh.sharedMaterials;
                    mats.Clear();
                    for (int m = 0; m < sharedMats.Length; m++)
                    {
                        Material iMat = sharedMats[m];
                        if (iMat != null)
                        {
                            if (!cacheMats.ContainsKey(iMat))
                            {
                                cacheMats.Add(iMat, new Material(iMat));
                            }
                            mats.Add(cacheMats[iMat]);
                        }
                    }
                    if (mats.Count > 0)
                    {
                        mesh.materials = mats.ToArray();
                    }
                }
            }
            mats.Clear();
            pMats.AddRange(cacheMats.Values);
        }
    }

    void GetUIElement()
    {
        // The widget and panel are kept once found; the camera is searched for on every call.
        this.widget = this.widget ?? GetComponentInParent<UIWidget>();
        this.panel = this.panel ?? GetComponentInParent<UIPanel>();
        this.camera = GetComponentInParent<Camera>();
    }

    /// <summary>
    /// 替换材质
    /// </summary>
    void ReplaceShaders()
    {
        if (isRebuild)
        {
            isRebuild = false;
            // The clip count seen at the first clipped render picks the shader variant for all
            // materials.
            int mClipCount = panel.clipCount;
            for (int j = 0; j < pMats.Count; j++)
            {
                ReplaceShader(pMats[j], mClipCount);
            }
        }
    }

    void ReplaceShader(Material mat, int mClipCount)
    {
        if (mat)
        {
            Shader shader = mat.shader;
            string shaderName = mat.shader.name;

            // Built-in particle shader families are mapped to their UI variants; other shaders
            // keep their names.
            if (shaderName.Contains("Mobile/Particles/Additive"))       // Mobile/Particles/Additive  TO KD/Particle/Additive_UI
            {
                shaderName = "KD/Particle/Additive_UI";
            }
            else if (shaderName.Contains("Mobile/Particles/Alpha Blended")) // Mobile/Particles/Alpha Blended TO KD/Particle/AdditiveAlpha_UI
            {
                shaderName = "KD/Particle/AdditiveAlpha_UI";
            }
            else if (shaderName.StartsWith("Particles/Additive")) // Particles/Additive TO KD/Particle/NormalAdditive_UI
            {
                shaderName = "KD/Particle/NormalAdditive_UI";
            }
            else if (shaderName.StartsWith("Particles/Alpha Blended")) // Particles/Alpha Blended TO KD/Particle/NormalAdditiveAlpha_UI
            {
                shaderName = "KD/Particle/NormalAdditiveAlpha_UI";
            }

            //去掉后两个空格后面的数字
            if (shaderName.Length > 2 && shaderName[shaderName.Length - 2] == ' ')
            {
                int letter = shaderName[shaderName.Length - 1];
                if (letter > 48 && letter <= 57)
                {
                    shaderName = shaderName.Substring(0, shaderName.Length - 2);
                }
            }

            if (shaderName.StartsWith("Hidden/"))
            {
                shaderName = shaderName.Substring(7);
            }

            // For clipped panels the lookup tries the hidden variant with the clip count suffix,
            // then the visible one, then, for a single clip, the base name; if nothing is found
            // the material keeps its shader.
            if (mClipCount != 0)
            {
                shader = Shader.Find("Hidden/" + shaderName + " " + mClipCount);
                if (shader == null)
                {
                    shader = Shader.Find(shaderName + " " + mClipCount);
                }
                if (shader == null)
                {
                    if (mClipCount == 1)
                    {
                        shader = Shader.Find(shaderName);
                    }
                }
            }
            else
            {
                shader = Shader.Find(shaderName);
            }

            if (shader)
            {
                mat.shader = shader;
            }
        }
    }

    void SetClipping(int index, Vector4 cr, Vector2 soft, float angle)
    {
        // The angle is negated and converted to radians before sin and cos are taken.
        angle *= -Mathf.Deg2Rad;
        if (index < ClipRange.Length)
        {
            for (int i = 0; i < pMats.Count; i++)
            {
                Material mat = pMats[i];
                // Writes -1 to the antiValue property when antialiasing is on and 1 when it is
                // off.
                mat.SetInt(Anti, QualitySettings.antiAliasing > 0 ? -1 : 1);
                // Stores the offset and the inverse half-size, so a viewport point p maps to
                // p*scale+offset; center 0.4 and half-size 0.2 give offset -2 and scale 5, sending
                // 0.2 to -1 and 0.6 to 1.
                mat.SetVector(ClipRange[index], new Vector4(-cr.x / cr.z, -cr.y / cr.w, 1f / cr.z, 1f / cr.w));
                mat.SetVector(ClipArgs[index], new Vector4(soft.x, soft.y, Mathf.Sin(angle), Mathf.Cos(angle)));
            }
        }
    }

    //替换ScrollUV------->ScrollUVCS可能有值没有替换过来，需要美术留意一下
    void ReplaceScrollUV(GameObject go, Material mat)
    {
        // Found by type name; its two speed fields are read by reflection and copied to a
        // ScrollUVCS on the same object bound to the copied material, and then the original is
        // destroyed.
        Component c = go.GetComponent("ScrollUV");
        if (c)
        {
            ScrollUVCS cs = go.AddComponent<ScrollUVCS>();
            cs.material = mat;
            System.Type type = c.GetType();
            float speed_X = type.GetField("scrollSpeed_X").GetValue(c).To<float>();
            float speed_Y = type.GetField("scrollSpeed_Y").GetValue(c).To<float>();
            cs.scrollSpeed_X = speed_X;
            cs.scrollSpeed_Y = speed_Y;
            Destroy(c);
        }
    }

    int MatSort(Material a, Material b)
    {
        return a.renderQueue.CompareTo(b.renderQueue);
    }

    [ContextMenu("RefreshDepth")]
    public void RefreshDepth()
    {
        if (pMats != null && pMats.Count > 0)
        {
            this.GetUIElement();
            // The anchor is the widget's draw call, else the panel's first draw call; without
            // either, the panel's starting queue or 3000 is used.
            var drawCall = widget && widget.drawCall ? widget.drawCall : panel && panel.drawCalls.Count > 0 ? panel.drawCalls[0] : null;
            int drawLastDapth = drawCall ? drawCall.renderQueue : (panel ? panel.startingRenderQueue : 3000);
            for (int i = 0; i < pMats.Count; i++)
            {
                Material mat = pMats[i];
                if (mat != null)
                {
                    // Example: with draw call queue 3005, offsetDepth 1 and steps 0, 0, 1, the
                    // queues become 3006, 3006 and 3007.
                    int depth = baseDepth[i] + drawLastDapth + offsetDepth;
                    mat.renderQueue = depth;
                }
            }

            // Stored so OnWillRenderObject can detect when the anchor queue moves.
            this.drawLastDapth = drawLastDapth;
        }
    }
}
