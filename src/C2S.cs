// The project's own Lua bridge: the C2S functions that Lua calls (through C2SWrap) for the
// scene graph, components and NGUI widgets: components by type code, transforms, layers,
// activation, lookup, UI creation through ResourceMgr, UI events with Lua callbacks, colours,
// labels, pivots, scroll views and panels, UI tweens and DOTween helpers.
// Objects may arrive as GameObject or as any Component of it; a null (or destroyed) object makes a
// setter do nothing and a getter answer null / 0 / false.
using System;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using LuaInterface;
using UnityEngine;

public static partial class C2S
{
    #region 组件类型表

    /// <summary>
    /// Lua 用整数指定组件类型：下标即类型码（GetComponent/AddComponent/GetComponentInParent 等）。
    /// Component type codes used by the Lua side; an unknown code raises an error.
    /// </summary>
    public static readonly Type[] ComponentTypes = new Type[]
    {
        typeof(Transform),          // 0
        typeof(UIWidget),           // 1
        typeof(UILabel),            // 2
        typeof(UISprite),           // 3
        typeof(UITexture),          // 4
        typeof(UIPanel),            // 5
        typeof(UIScrollView),       // 6
        typeof(UIGrid),             // 7
        typeof(UITable),            // 8
        typeof(UIButton),           // 9
        typeof(UIToggle),           // 10
        typeof(UIInput),            // 11
        typeof(UIProgressBar),      // 12
        typeof(UISlider),           // 13
        typeof(UIScrollBar),        // 14
        typeof(UIEventListener),    // 15
        typeof(UIWrapContent),      // 16
        typeof(UICenterOnChild),    // 17
        typeof(UIRoot),             // 18
        typeof(UICamera),           // 19
        typeof(Camera),             // 20
        typeof(Animation),          // 21
        typeof(Animator),           // 22
        typeof(Renderer),           // 23
        typeof(ParticleSystem),     // 24
        typeof(AudioSource),        // 25
        typeof(Collider),           // 26
        typeof(BoxCollider),        // 27
        typeof(UITweener),          // 28
        typeof(TweenPosition),      // 29
        typeof(TweenScale),         // 30
        typeof(TweenRotation),      // 31
        typeof(TweenAlpha),         // 32
        typeof(TweenColor),         // 33
        typeof(SpringPanel),        // 34
        typeof(SpringPosition),     // 35
        typeof(UIAtlas),            // 36
        typeof(UIBasicSprite),      // 37
        typeof(UIDragDropItem),     // 38
        typeof(CParticles),         // 39
        typeof(UIButtonColor),      // 40
        typeof(UIRect),             // 41
        typeof(UICenterOnClick),    // 42
        typeof(MeshRenderer),       // 43
    };

    /// <summary>
    /// 类型码对应的组件类型
    /// </summary>
    public static Type ComponentType(int code)
    {
        if (code < 0 || code >= ComponentTypes.Length)
        {
            throw new ArgumentException("unknown component type code " + code);
        }
        return ComponentTypes[code];
    }

    #endregion 组件类型表

    #region 组件

    public static Component GetComponent(GameObject go, int type)
    {
        Type t = ComponentType(type);
        return go ? go.GetComponent(t) : null;
    }

    public static Component GetComponent(Component comp, int type)
    {
        return GetComponent(GoOf(comp), type);
    }

    /// <summary>
    /// 取子节点(path 为相对路径)上的组件；子节点不存在时返回 null
    /// </summary>
    public static Component GetComponent(GameObject go, int type, string path)
    {
        Type t = ComponentType(type);
        if (!go) return null;
        Transform child = string.IsNullOrEmpty(path) ? go.transform : go.transform.Find(path);
        return child ? child.GetComponent(t) : null;
    }

    public static Component GetComponent(Component comp, int type, string path)
    {
        return GetComponent(GoOf(comp), type, path);
    }

    /// <summary>
    /// inChildren 为 true 时连同子节点(含隐藏的)一起查找
    /// </summary>
    public static Component GetComponent(GameObject go, int type, bool inChildren)
    {
        Type t = ComponentType(type);
        if (!go) return null;
        return inChildren ? go.GetComponentInChildren(t, true) : go.GetComponent(t);
    }

    public static Component GetComponent(Component comp, int type, bool inChildren)
    {
        return GetComponent(GoOf(comp), type, inChildren);
    }

    public static Component[] GetComponents(GameObject go, int type)
    {
        return GetComponents(go, type, false);
    }

    public static Component[] GetComponents(Component comp, int type)
    {
        return GetComponents(GoOf(comp), type, false);
    }

    public static Component[] GetComponents(GameObject go, int type, bool inChildren)
    {
        Type t = ComponentType(type);
        if (!go) return new Component[0];
        return inChildren ? go.GetComponentsInChildren(t, true) : go.GetComponents(t);
    }

    public static Component[] GetComponents(Component comp, int type, bool inChildren)
    {
        return GetComponents(GoOf(comp), type, inChildren);
    }

    public static Component AddComponent(GameObject go, int type)
    {
        Type t = ComponentType(type);
        return go ? go.AddComponent(t) : null;
    }

    public static Component AddComponent(Component comp, int type)
    {
        return AddComponent(GoOf(comp), type);
    }

    public static Component GetOrAddComponent(GameObject go, int type)
    {
        Type t = ComponentType(type);
        if (!go) return null;
        Component c = go.GetComponent(t);
        return c ? c : go.AddComponent(t);
    }

    public static Component GetOrAddComponent(Component comp, int type)
    {
        return GetOrAddComponent(GoOf(comp), type);
    }

    /// <summary>
    /// 向上(含自身)查找组件
    /// </summary>
    public static Component GetComponentInParent(GameObject go, int type, bool includeInactive = false)
    {
        Type t = ComponentType(type);
        return go ? go.GetComponentInParent(t, includeInactive) : null;
    }

    public static Component GetComponentInParent(Component comp, int type, bool includeInactive = false)
    {
        return GetComponentInParent(GoOf(comp), type, includeInactive);
    }

    #endregion 组件

    #region Transform

    /// <summary>
    /// 设置位置；isWorld 为 true 时设置世界坐标，否则为本地坐标
    /// </summary>
    public static void SetPos(GameObject go, float x, float y, float z, bool isWorld = false)
    {
        SetPos(TransOf(go), x, y, z, isWorld);
    }

    public static void SetPos(Component comp, float x, float y, float z, bool isWorld = false)
    {
        Transform t = TransOf(comp);
        if (!t) return;
        if (isWorld) t.position = new Vector3(x, y, z);
        else t.localPosition = new Vector3(x, y, z);
    }

    public static void SetScale(GameObject go, float x, float y, float z)
    {
        SetScale(TransOf(go), x, y, z);
    }

    public static void SetScale(Component comp, float x, float y, float z)
    {
        Transform t = TransOf(comp);
        if (t) t.localScale = new Vector3(x, y, z);
    }

    public static void SetScale(Transform t, float x, float y, float z)
    {
        SetScale((Component)t, x, y, z);
    }

    /// <summary>
    /// 让 go 的世界缩放与 other 一致(按父节点的世界缩放换算本地缩放)
    /// </summary>
    public static void KeepScale(GameObject go, GameObject other)
    {
        KeepScale(TransOf(go), TransOf(other));
    }

    public static void KeepScale(GameObject go, Component other)
    {
        KeepScale(TransOf(go), TransOf(other));
    }

    public static void KeepScale(Component comp, Component other)
    {
        Transform t = TransOf(comp);
        Transform o = TransOf(other);
        if (!t || !o) return;
        Vector3 want = o.lossyScale;
        Vector3 ps = t.parent ? t.parent.lossyScale : Vector3.one;
        t.localScale = new Vector3(Div(want.x, ps.x), Div(want.y, ps.y), Div(want.z, ps.z));
    }

    /// <summary>
    /// 复制 other 的朝向；isLocal 为 true 时复制本地旋转，否则复制世界旋转
    /// </summary>
    public static void SetRotation(GameObject go, GameObject other, bool isLocal = false)
    {
        CopyRotation(TransOf(go), TransOf(other), isLocal);
    }

    public static void SetRotation(GameObject go, Component other, bool isLocal = false)
    {
        CopyRotation(TransOf(go), TransOf(other), isLocal);
    }

    /// <summary>
    /// 按欧拉角设置旋转；isWorld 为 true 时设置世界旋转，否则为本地旋转
    /// </summary>
    public static void SetRotation(GameObject go, float x, float y, float z, bool isWorld = false)
    {
        SetRotation(TransOf(go), x, y, z, isWorld);
    }

    public static void SetRotation(Transform t, float x, float y, float z, bool isWorld = false)
    {
        if (!t) return;
        if (isWorld) t.eulerAngles = new Vector3(x, y, z);
        else t.localEulerAngles = new Vector3(x, y, z);
    }

    static void CopyRotation(Transform t, Transform o, bool isLocal)
    {
        if (!t || !o) return;
        if (isLocal) t.localRotation = o.localRotation;
        else t.rotation = o.rotation;
    }

    /// <summary>
    /// 挂到 parent 下。resetTransform 为 true 时本地位置/旋转/缩放归零(单位)；
    /// worldPositionStays 为 true 时保持世界位置(resetTransform 优先)。层级设为父节点的层。
    /// </summary>
    public static void SetParent(Transform child, Transform parent, bool resetTransform = true, bool worldPositionStays = false)
    {
        if (!child) return;
        child.SetParent(parent ? parent : null, worldPositionStays);
        if (resetTransform)
        {
            child.localPosition = Vector3.zero;
            child.localRotation = Quaternion.identity;
            child.localScale = Vector3.one;
        }
        if (parent) SetLayer(child.gameObject, parent.gameObject.layer, true);
        NGUITools.MarkParentAsChanged(child.gameObject);
    }

    public static void SetParent(Transform child, Component parent, bool resetTransform = true, bool worldPositionStays = false)
    {
        SetParent(child, TransOf(parent), resetTransform, worldPositionStays);
    }

    public static void SetParent(GameObject child, Transform parent, bool resetTransform = true, bool worldPositionStays = false)
    {
        SetParent(TransOf(child), parent, resetTransform, worldPositionStays);
    }

    public static void SetParent(GameObject child, Component parent, bool resetTransform = true, bool worldPositionStays = false)
    {
        SetParent(TransOf(child), TransOf(parent), resetTransform, worldPositionStays);
    }

    public static void SetParent(GameObject child, GameObject parent, bool resetTransform = true, bool worldPositionStays = false)
    {
        SetParent(TransOf(child), TransOf(parent), resetTransform, worldPositionStays);
    }

    /// <summary>
    /// 世界位置 = 节点世界位置 + 偏移(世界空间)
    /// </summary>
    public static void SetPositionByNodeAndOffset(GameObject go, Transform node, float x, float y, float z)
    {
        if (!go || !node) return;
        go.transform.position = node.position + new Vector3(x, y, z);
    }

    /// <summary>
    /// 世界位置 = 节点本地空间中的点 (x, y, z) 转到世界空间
    /// </summary>
    public static void SetPositionByNodeOfTransformPoint(GameObject go, Transform node, float x, float y, float z)
    {
        if (!go || !node) return;
        go.transform.position = node.TransformPoint(new Vector3(x, y, z));
    }

    #endregion Transform

    #region 层、激活、销毁、查找

    /// <summary>
    /// 设置层；recursive 为 true 时子节点一起设置
    /// </summary>
    public static void SetLayer(GameObject go, int layer, bool recursive = true)
    {
        if (!go) return;
        go.layer = layer;
        if (!recursive) return;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayer(t.GetChild(i).gameObject, layer, true);
        }
    }

    public static void SetLayer(Component comp, int layer, bool recursive = true)
    {
        SetLayer(GoOf(comp), layer, recursive);
    }

    public static int GetLayer(GameObject go)
    {
        return go ? go.layer : 0;
    }

    public static int GetLayer(Component comp)
    {
        return GetLayer(GoOf(comp));
    }

    public static void SetActive(GameObject go, bool isActive)
    {
        if (!go || go.activeSelf == isActive) return;
        go.SetActive(isActive);
        // 重新显示的控件要重新找自己的 panel
        if (isActive) NGUITools.MarkParentAsChanged(go);
    }

    public static void SetActive(Component comp, bool isActive)
    {
        SetActive(GoOf(comp), isActive);
    }

    /// <summary>
    /// 销毁对象(帧末生效)；GameObject 先脱离父节点，马上从层级里查不到；Transform 销毁其物体。delay 秒后销毁。
    /// </summary>
    public static void Destroy(UnityEngine.Object obj, float delay = 0f)
    {
        if (!obj) return;
        Transform t = obj as Transform;
        if (t) obj = t.gameObject;
        if (delay > 0f) UnityEngine.Object.Destroy(obj, delay);
        else NGUITools.Destroy(obj);
    }

    /// <summary>
    /// 按相对路径查找子节点；parent 为 null 时按名字/路径在场景中查找
    /// </summary>
    public static Transform FindTransform(GameObject parent, string path)
    {
        if (string.IsNullOrEmpty(path)) return parent ? parent.transform : null;
        if (!parent)
        {
            GameObject go = GameObject.Find(path);
            return go ? go.transform : null;
        }
        return parent.transform.Find(path);
    }

    public static Transform FindTransform(Component parent, string path)
    {
        return FindTransform(GoOf(parent), path);
    }

    public static Transform FindTransform(string path)
    {
        return FindTransform((GameObject)null, path);
    }

    /// <summary>
    /// 按名字在所有子孙节点(含隐藏的)中广度优先查找
    /// </summary>
    public static Transform FindTransformDeep(GameObject parent, string name)
    {
        if (!parent || name == null) return null;
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(parent.transform);
        while (queue.Count > 0)
        {
            Transform t = queue.Dequeue();
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                if (c.name == name) return c;
                queue.Enqueue(c);
            }
        }
        return null;
    }

    public static Transform FindTransformDeep(Component parent, string name)
    {
        return FindTransformDeep(GoOf(parent), name);
    }

    /// <summary>
    /// child 是否是 parent 的子孙(或就是 parent)
    /// </summary>
    public static bool IsChild(GameObject child, GameObject parent)
    {
        Transform c = TransOf(child);
        Transform p = TransOf(parent);
        return c && p && c.IsChildOf(p);
    }

    public static bool IsChild(Component child, Component parent)
    {
        return IsChild(GoOf(child), GoOf(parent));
    }

    /// <summary>
    /// 向对象发送消息(没有接收者不报错)
    /// </summary>
    public static void SendObjMessage(GameObject go, string method, object arg = null)
    {
        if (!go || string.IsNullOrEmpty(method)) return;
        go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
    }

    public static void SendObjMessage(Component comp, string method, object arg = null)
    {
        SendObjMessage(GoOf(comp), method, arg);
    }

    #endregion 层、激活、销毁、查找

    #region 相机、材质、画质

    /// <summary>
    /// 让 UI 节点 ui 显示在世界节点 target 的屏幕位置上(target 所在层的相机 → UI 相机)，
    /// 本地 z 归零；返回 ui 的本地位置
    /// </summary>
    public static Vector3 WorldToScreenPoint(Component target, Component ui)
    {
        Transform t = TransOf(target);
        Transform u = TransOf(ui);
        if (!t || !u) return Vector3.zero;
        Camera worldCam = CameraOf(t.gameObject.layer);
        Camera uiCam = CameraOf(u.gameObject.layer);
        if (!worldCam || !uiCam)
        {
            return u.localPosition;
        }
        Vector3 screen = worldCam.WorldToScreenPoint(t.position);
        Vector3 world = worldCam == uiCam ? t.position : uiCam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, screen.z));
        u.position = world;
        Vector3 lp = u.localPosition;
        lp.z = 0f;
        u.localPosition = lp;
        return lp;
    }

    public static Vector3 WorldToScreenPoint(GameObject target, GameObject ui)
    {
        return WorldToScreenPoint(TransOf(target), TransOf(ui));
    }

    static Camera CameraOf(int layer)
    {
        Camera cam = NGUITools.FindCameraForLayer(layer);
        return cam ? cam : Camera.main;
    }

    /// <summary>
    /// 屏幕点 (x, y) 下最上层的 UI 物体名(启用的 BoxCollider，按控件深度)；
    /// 没有 UI 时用主相机做物理射线；都没有返回 null
    /// </summary>
    public static string GetRaycastGameObjectName(float x, float y)
    {
        GameObject best = null;
        int bestDepth = int.MinValue;
        BoxCollider[] colliders = UnityEngine.Object.FindObjectsOfType<BoxCollider>();
        for (int c = 0; c < UICamera.list.Count; c++)
        {
            Camera cam = UICamera.list[c].cachedCamera;
            if (!cam || !cam.enabled) continue;
            Vector3 world = cam.ScreenToWorldPoint(new Vector3(x, y, 0f));
            for (int i = 0; i < colliders.Length; i++)
            {
                BoxCollider box = colliders[i];
                GameObject go = box.gameObject;
                if (!box.enabled || (cam.cullingMask & (1 << go.layer)) == 0) continue;
                Vector3 p = box.transform.InverseTransformPoint(world) - box.center;
                if (Mathf.Abs(p.x) > box.size.x * 0.5f || Mathf.Abs(p.y) > box.size.y * 0.5f) continue;
                int depth = NGUITools.CalculateRaycastDepth(go);
                if (best == null || depth > bestDepth)
                {
                    best = go;
                    bestDepth = depth;
                }
            }
            if (best != null) return best.name;
        }
        Camera main = Camera.main;
        RaycastHit hit;
        if (main && Physics.Raycast(main.ScreenPointToRay(new Vector3(x, y, 0f)), out hit, main.farClipPlane, main.cullingMask) && hit.transform)
        {
            return hit.transform.name;
        }
        return null;
    }

    /// <summary>
    /// 鼠标(触点)位置下的物体名
    /// </summary>
    public static string GetRaycastGameObjectName()
    {
        Vector3 p = Input.mousePosition;
        return GetRaycastGameObjectName(p.x, p.y);
    }

    /// <summary>
    /// 设置材质贴图：UITexture 换贴图，Renderer 换材质实例上的 propName 贴图
    /// </summary>
    public static void SetMaterialTexture(GameObject go, Texture tex, string propName = "_MainTex")
    {
        if (!go) return;
        UITexture uiTex = go.GetComponent<UITexture>();
        if (uiTex)
        {
            if (uiTex.material) uiTex.material.SetTexture(propName, tex);
            else uiTex.mainTexture = tex;
            return;
        }
        Renderer r = go.GetComponent<Renderer>();
        if (r && r.material) r.material.SetTexture(propName, tex);
    }

    public static void SetMaterialTexture(Component comp, Texture tex, string propName = "_MainTex")
    {
        SetMaterialTexture(GoOf(comp), tex, propName);
    }

    /// <summary>
    /// 画质等级(QualitySettings 下标)
    /// </summary>
    public static void SetQualitySetting(int level)
    {
        int max = QualitySettings.names.Length - 1;
        QualitySettings.SetQualityLevel(Mathf.Clamp(level, 0, max), true);
    }

    /// <summary>
    /// 相机清屏方式(CameraClearFlags 的值：1 天空盒，2 纯色，3 仅深度，4 不清)；可带背景色(RGBA 整数)
    /// </summary>
    public static void SetCameraClearFlag(Camera cam, int flag)
    {
        if (cam) cam.clearFlags = (CameraClearFlags)flag;
    }

    public static void SetCameraClearFlag(Camera cam, int flag, int rgba)
    {
        if (!cam) return;
        cam.clearFlags = (CameraClearFlags)flag;
        cam.backgroundColor = IntToColor(rgba);
    }

    /// <summary>
    /// 新建相机物体：深度、剔除层掩码(-1 全部)、是否正交
    /// </summary>
    public static Camera CameraCreate(string name, float depth = 0f, int cullingMask = -1, bool orthographic = false)
    {
        GameObject go = new GameObject(string.IsNullOrEmpty(name) ? "Camera" : name);
        Camera cam = go.AddComponent<Camera>();
        cam.depth = depth;
        cam.cullingMask = cullingMask;
        cam.orthographic = orthographic;
        cam.clearFlags = CameraClearFlags.Depth;
        return cam;
    }

    private static Camera _renderTexCamera;

    /// <summary>
    /// 选角用渲染贴图：宽、高、深度缓冲位数、要渲染的层；由一台专用相机(透明背景)渲染到新贴图上。
    /// 再次调用会换掉上一张贴图。
    /// </summary>
    public static Texture RenderTexZallero(int width, int height, int depth, int layer)
    {
        RenderTexture rt = new RenderTexture(Mathf.Max(width, 1), Mathf.Max(height, 1), depth);
        rt.name = "RenderTexZallero";
        rt.Create();
        if (!_renderTexCamera)
        {
            _renderTexCamera = CameraCreate("RenderTexZallero", -1f, 1 << layer, false);
        }
        else if (_renderTexCamera.targetTexture)
        {
            _renderTexCamera.targetTexture.Release();
        }
        _renderTexCamera.cullingMask = 1 << layer;
        _renderTexCamera.clearFlags = CameraClearFlags.SolidColor;
        _renderTexCamera.backgroundColor = new Color(0f, 0f, 0f, 0f);
        _renderTexCamera.targetTexture = rt;
        return rt;
    }

    /// <summary>
    /// 字体贴图重建后刷新用到该字体的文字(font 为 null 时刷新全部)
    /// </summary>
    public static void RefreshFontTexture(Font font)
    {
        UIWidget[] widgets = UIWidget.list.ToArray();
        for (int i = 0; i < widgets.Length; i++)
        {
            UILabel label = widgets[i] as UILabel;
            if (label && (font == null || label.trueTypeFont == font))
            {
                label.MarkAsChanged();
            }
        }
    }

    public static void RefreshFontTexture()
    {
        RefreshFontTexture(null);
    }

    #endregion 相机、材质、画质

    #region 创建UI

    /// <summary>
    /// 同步加载并实例化 UI 预设，挂到 parent 下(为 null 时挂到 UI Root 下)；加载失败返回 null
    /// </summary>
    public static GameObject SimpleCreateUI(string path, GameObject parent = null)
    {
        GameObject go = ResourceMgr.Instance.LoadGoResourceSync(path);
        AttachUI(go, parent);
        return go;
    }

    public static GameObject SimpleCreateUI(string path, Component parent)
    {
        return SimpleCreateUI(path, GoOf(parent));
    }

    /// <summary>
    /// 异步加载 UI 预设，挂好后回调 call(go)，带 self 时回调 call(self, go)；失败时 go 为 nil
    /// </summary>
    public static void CreateUI(string path, GameObject parent, LuaFunction call, object self = null)
    {
        ResourceMgr.Instance.LoadGoResourceAsync(path, obj =>
        {
            GameObject go = obj as GameObject;
            AttachUI(go, parent);
            if (call == null) return;
            if (self != null) call.LazyCall(self, go);
            else call.LazyCall(go);
        });
    }

    public static void CreateUI(string path, Component parent, LuaFunction call, object self = null)
    {
        CreateUI(path, GoOf(parent), call, self);
    }

    static void AttachUI(GameObject go, GameObject parent)
    {
        if (!go) return;
        Transform p = parent ? parent.transform : null;
        if (!p && UIRoot.list.Count > 0) p = UIRoot.list[0].transform;
        if (p) SetParent(go.transform, p, true, false);
    }

    #endregion 创建UI

    #region UI事件

    /// <summary>
    /// UIEventCB 的事件类型
    /// </summary>
    public enum UIEventType
    {
        Click = 0,
        DoubleClick = 1,
        Press = 2,
        Hover = 3,
        Select = 4,
        Drag = 5,
        DragStart = 6,
        DragEnd = 7,
        DragOver = 8,
        DragOut = 9,
        Drop = 10,
        Scroll = 11,
        Key = 12,
        Submit = 13,
        Tooltip = 14,
    }

    class UIEventBinding
    {
        public UIEventListener listener;
        public UIEventType type;
        public Delegate handler;
    }

    private static readonly Dictionary<int, UIEventBinding> _uiEvents = new Dictionary<int, UIEventBinding>();
    private static int _uiEventIndex;
    private static readonly List<KeyValuePair<CAction<string>, UICamera.VoidDelegate>> _clickListeners = new List<KeyValuePair<CAction<string>, UICamera.VoidDelegate>>();

    /// <summary>
    /// 给对象的 UIEventListener 加一个 Lua 回调，返回编号(Removeindex 用)。
    /// 回调参数：func(go[, 值])，带 self 时 func(self, go[, 值])；值依事件：
    /// Press/Hover/Select/Tooltip 为 bool，Drag 为 {x,y}，Scroll 为数值，Drop 为拖来的物体，Key 为键码。
    /// </summary>
    public static int UIEventCB(GameObject go, int type, LuaFunction func, object self = null)
    {
        if (!go || func == null) return 0;
        UIEventListener listener = UIEventListener.Get(go);
        UIEventType et = (UIEventType)type;
        Delegate handler;
        switch (et)
        {
            case UIEventType.Click:
                handler = MakeVoid(func, self, ref listener.onClick);
                break;
            case UIEventType.DoubleClick:
                handler = MakeVoid(func, self, ref listener.onDoubleClick);
                break;
            case UIEventType.DragStart:
                handler = MakeVoid(func, self, ref listener.onDragStart);
                break;
            case UIEventType.DragEnd:
                handler = MakeVoid(func, self, ref listener.onDragEnd);
                break;
            case UIEventType.DragOver:
                handler = MakeVoid(func, self, ref listener.onDragOver);
                break;
            case UIEventType.DragOut:
                handler = MakeVoid(func, self, ref listener.onDragOut);
                break;
            case UIEventType.Submit:
                handler = MakeVoid(func, self, ref listener.onSubmit);
                break;
            case UIEventType.Press:
                handler = MakeBool(func, self, ref listener.onPress);
                break;
            case UIEventType.Hover:
                handler = MakeBool(func, self, ref listener.onHover);
                break;
            case UIEventType.Select:
                handler = MakeBool(func, self, ref listener.onSelect);
                break;
            case UIEventType.Tooltip:
                handler = MakeBool(func, self, ref listener.onTooltip);
                break;
            case UIEventType.Drag:
                UIEventListener.VectorDelegate onDrag = (g, d) => CallUI(func, self, g, d);
                listener.onDrag += onDrag;
                handler = onDrag;
                break;
            case UIEventType.Scroll:
                UIEventListener.FloatDelegate onScroll = (g, d) => CallUI(func, self, g, d);
                listener.onScroll += onScroll;
                handler = onScroll;
                break;
            case UIEventType.Drop:
                UIEventListener.ObjectDelegate onDrop = (g, o) => CallUI(func, self, g, o);
                listener.onDrop += onDrop;
                handler = onDrop;
                break;
            case UIEventType.Key:
                UIEventListener.KeyCodeDelegate onKey = (g, k) => CallUI(func, self, g, (int)k);
                listener.onKey += onKey;
                handler = onKey;
                break;
            default:
                throw new ArgumentException("unknown UI event type " + type);
        }
        int index = ++_uiEventIndex;
        _uiEvents[index] = new UIEventBinding { listener = listener, type = et, handler = handler };
        return index;
    }

    public static int UIEventCB(Component comp, int type, LuaFunction func, object self = null)
    {
        return UIEventCB(GoOf(comp), type, func, self);
    }

    /// <summary>
    /// 去掉对象上由 UIEventCB 加的回调；type 小于 0 时去掉全部类型
    /// </summary>
    public static void UIEventClear(GameObject go, int type = -1)
    {
        if (!go) return;
        List<int> removed = new List<int>();
        foreach (KeyValuePair<int, UIEventBinding> kv in _uiEvents)
        {
            UIEventListener l = kv.Value.listener;
            if (!l)
            {
                removed.Add(kv.Key);
            }
            else if (l.gameObject == go && (type < 0 || (int)kv.Value.type == type))
            {
                Unbind(kv.Value);
                removed.Add(kv.Key);
            }
        }
        for (int i = 0; i < removed.Count; i++) _uiEvents.Remove(removed[i]);
    }

    public static void UIEventClear(Component comp, int type = -1)
    {
        UIEventClear(GoOf(comp), type);
    }

    /// <summary>
    /// 按 UIEventCB 返回的编号去掉回调
    /// </summary>
    public static void Removeindex(int index)
    {
        UIEventBinding b;
        if (!_uiEvents.TryGetValue(index, out b)) return;
        _uiEvents.Remove(index);
        Unbind(b);
    }

    /// <summary>
    /// 把 Lua 函数包成 UIEventListener.VoidDelegate(参数为被点的物体)，可直接赋给 onClick 等
    /// </summary>
    public static Delegate GetUICB(LuaFunction func)
    {
        if (func == null) return null;
        UIEventListener.VoidDelegate cb = go => func.Call(go);
        return cb;
    }

    /// <summary>
    /// 监听(listen 为 true)或取消监听全局 UI 点击，回调参数为被点物体的名字
    /// </summary>
    public static void ListenOnUIGoClickCall(CAction<string> call, bool listen)
    {
        if (call == null) return;
        for (int i = _clickListeners.Count - 1; i >= 0; i--)
        {
            if (_clickListeners[i].Key.Method == call.Method && Equals(_clickListeners[i].Key.Target, call.Target))
            {
                UICamera.onClick -= _clickListeners[i].Value;
                _clickListeners.RemoveAt(i);
            }
        }
        if (!listen) return;
        UICamera.VoidDelegate handler = go => call(go ? go.name : null);
        UICamera.onClick += handler;
        _clickListeners.Add(new KeyValuePair<CAction<string>, UICamera.VoidDelegate>(call, handler));
    }

    /// <summary>
    /// Lua 表转数组(1..n 的数组部分)
    /// </summary>
    public static object[] ToArray(LuaTable table)
    {
        return table != null ? table.ToArray() : new object[0];
    }

    static Delegate MakeVoid(LuaFunction func, object self, ref UIEventListener.VoidDelegate target)
    {
        UIEventListener.VoidDelegate d = g => CallUI(func, self, g);
        target += d;
        return d;
    }

    static Delegate MakeBool(LuaFunction func, object self, ref UIEventListener.BoolDelegate target)
    {
        UIEventListener.BoolDelegate d = (g, state) => CallUI(func, self, g, state);
        target += d;
        return d;
    }

    static void CallUI(LuaFunction func, object self, GameObject go, params object[] values)
    {
        List<object> args = new List<object>(values.Length + 2);
        if (self != null) args.Add(self);
        args.Add(go);
        args.AddRange(values);
        func.LazyCall(args.ToArray());
    }

    static void Unbind(UIEventBinding b)
    {
        UIEventListener l = b.listener;
        if (!l) return;
        switch (b.type)
        {
            case UIEventType.Click: l.onClick -= (UIEventListener.VoidDelegate)b.handler; break;
            case UIEventType.DoubleClick: l.onDoubleClick -= (UIEventListener.VoidDelegate)b.handler; break;
            case UIEventType.DragStart: l.onDragStart -= (UIEventListener.VoidDelegate)b.handler; break;
            case UIEventType.DragEnd: l.onDragEnd -= (UIEventListener.VoidDelegate)b.handler; break;
            case UIEventType.DragOver: l.onDragOver -= (UIEventListener.VoidDelegate)b.handler; break;
            case UIEventType.DragOut: l.onDragOut -= (UIEventListener.VoidDelegate)b.handler; break;
            case UIEventType.Submit: l.onSubmit -= (UIEventListener.VoidDelegate)b.handler; break;
            case UIEventType.Press: l.onPress -= (UIEventListener.BoolDelegate)b.handler; break;
            case UIEventType.Hover: l.onHover -= (UIEventListener.BoolDelegate)b.handler; break;
            case UIEventType.Select: l.onSelect -= (UIEventListener.BoolDelegate)b.handler; break;
            case UIEventType.Tooltip: l.onTooltip -= (UIEventListener.BoolDelegate)b.handler; break;
            case UIEventType.Drag: l.onDrag -= (UIEventListener.VectorDelegate)b.handler; break;
            case UIEventType.Scroll: l.onScroll -= (UIEventListener.FloatDelegate)b.handler; break;
            case UIEventType.Drop: l.onDrop -= (UIEventListener.ObjectDelegate)b.handler; break;
            case UIEventType.Key: l.onKey -= (UIEventListener.KeyCodeDelegate)b.handler; break;
        }
    }

    /// <summary>
    /// 打开(enable)或关闭 UI 碰撞盒(BoxCollider)；includeChildren 时连同子节点
    /// </summary>
    public static void ActiveUICollider(GameObject go, bool enable, bool includeChildren = false)
    {
        SetColliders<BoxCollider>(go, enable, includeChildren);
    }

    public static void ActiveUICollider(Component comp, bool enable, bool includeChildren = false)
    {
        SetColliders<BoxCollider>(GoOf(comp), enable, includeChildren);
    }

    /// <summary>
    /// 打开或关闭所有碰撞体(Collider)；includeChildren 时连同子节点
    /// </summary>
    public static void ActiveCollider(GameObject go, bool enable, bool includeChildren = false)
    {
        SetColliders<Collider>(go, enable, includeChildren);
    }

    public static void ActiveCollider(Component comp, bool enable, bool includeChildren = false)
    {
        SetColliders<Collider>(GoOf(comp), enable, includeChildren);
    }

    static void SetColliders<T>(GameObject go, bool enable, bool includeChildren) where T : Collider
    {
        if (!go) return;
        T[] cols = includeChildren ? go.GetComponentsInChildren<T>(true) : go.GetComponents<T>();
        for (int i = 0; i < cols.Length; i++) cols[i].enabled = enable;
    }

    #endregion UI事件

    #region 颜色

    /// <summary>
    /// 设置颜色，各通道 0~1，省略的通道为 1
    /// </summary>
    public static void SetColor(UIWidget w, float r = 1f, float g = 1f, float b = 1f, float a = 1f)
    {
        if (w) w.color = new Color(r, g, b, a);
    }

    /// <summary>
    /// 设置颜色，各通道 0~255
    /// </summary>
    public static void SetColor32(UIWidget w, byte r, byte g, byte b, byte a)
    {
        if (w) w.color = new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// 按 0xRRGGBB 设置颜色，透明度不变
    /// </summary>
    public static void SetColorByHex(UIWidget w, int rgb)
    {
        if (!w) return;
        Color c = RgbToColor(rgb);
        c.a = w.color.a;
        w.color = c;
    }

    /// <summary>
    /// 颜色打包成 RGBA 整数(r 在最高字节，可为负)，可交给 ConvertColor 还原
    /// </summary>
    public static int GetColor(UIWidget w)
    {
        return w ? ColorToInt(w.color) : 0;
    }

    /// <summary>
    /// 颜色打包成 0xRRGGBB(不含透明度)
    /// </summary>
    public static int GetColorByMy(UIWidget w)
    {
        return w ? (int)((uint)ColorToInt(w.color) >> 8) : 0;
    }

    /// <summary>
    /// 按 RGBA 整数(GetColor 的结果)设置颜色
    /// </summary>
    public static void ConvertColor(int rgba, UIWidget w)
    {
        if (w) w.color = IntToColor(rgba);
    }

    /// <summary>
    /// 文字渐变色，颜色为十六进制串 "RRGGBB" 或 "RRGGBBAA"(可带 # 或 0x)
    /// </summary>
    public static void SetGradientColor(UIWidget w, string top, string bottom)
    {
        UILabel label = w as UILabel;
        if (!label) return;
        label.gradientTop = HexToColor(top);
        label.gradientBottom = HexToColor(bottom);
        label.applyGradient = true;
    }

    /// <summary>
    /// 文字渐变色，颜色为 "r,g,b[,a]"(0~255)
    /// </summary>
    public static void SetGradientColor32(UIWidget w, string top, string bottom)
    {
        UILabel label = w as UILabel;
        if (!label) return;
        label.gradientTop = BytesToColor(top);
        label.gradientBottom = BytesToColor(bottom);
        label.applyGradient = true;
    }

    private static readonly Dictionary<UIWidget, Color> _grayColors = new Dictionary<UIWidget, Color>();

    /// <summary>
    /// 把控件变灰(按亮度去色，保留透明度)
    /// </summary>
    public static void SetGray(UIWidget w)
    {
        Gray(w, true);
    }

    /// <summary>
    /// go 下所有控件(含隐藏的)变灰或恢复原色，名字在 excludes 里的不动
    /// </summary>
    public static void SetGray(GameObject go, bool isGray, string[] excludes)
    {
        GrayWidgets(go, isGray, excludes, false);
    }

    public static void SetGray(Component comp, bool isGray, string[] excludes)
    {
        GrayWidgets(GoOf(comp), isGray, excludes, false);
    }

    /// <summary>
    /// 与 SetGray 相反的选法：只把 go 下名字在 names 里的控件变灰或恢复
    /// </summary>
    public static void SetGrayByOther(GameObject go, bool isGray, string[] names)
    {
        GrayWidgets(go, isGray, names, true);
    }

    public static void SetGrayByOther(Component comp, bool isGray, string[] names)
    {
        GrayWidgets(GoOf(comp), isGray, names, true);
    }

    static void GrayWidgets(GameObject go, bool isGray, string[] names, bool onlyNamed)
    {
        if (!go) return;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++)
        {
            bool named = names != null && Array.IndexOf(names, widgets[i].name) >= 0;
            if (named == onlyNamed) Gray(widgets[i], isGray);
        }
    }

    static void Gray(UIWidget w, bool isGray)
    {
        if (!w) return;
        Color saved;
        bool isSaved = _grayColors.TryGetValue(w, out saved);
        if (isGray)
        {
            if (!isSaved)
            {
                PruneGray();
                _grayColors[w] = w.color;
                saved = w.color;
            }
            float l = saved.r * 0.299f + saved.g * 0.587f + saved.b * 0.114f;
            w.color = new Color(l, l, l, w.color.a);
        }
        else if (isSaved)
        {
            _grayColors.Remove(w);
            w.color = new Color(saved.r, saved.g, saved.b, w.color.a);
        }
    }

    static void PruneGray()
    {
        List<UIWidget> dead = null;
        foreach (UIWidget w in _grayColors.Keys)
        {
            if (!w) (dead ?? (dead = new List<UIWidget>())).Add(w);
        }
        if (dead != null) for (int i = 0; i < dead.Count; i++) _grayColors.Remove(dead[i]);
    }

    /// <summary>
    /// 按钮状态(0 普通，1 悬停，2 按下，3 禁用)；禁用的按钮不响应点击
    /// </summary>
    public static void SetBtnState(UIButton btn, int state, bool instant)
    {
        if (!btn) return;
        UIButtonColor.State s = (UIButtonColor.State)state;
        if (s == UIButtonColor.State.Disabled)
        {
            btn.isEnabled = false;
            btn.SetState(s, instant);
            return;
        }
        btn.isEnabled = true;
        btn.SetState(s, instant);
    }

    static int ColorToInt(Color c)
    {
        int r = Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
        int g = Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
        int b = Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
        int a = Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255f);
        return (r << 24) | (g << 16) | (b << 8) | a;
    }

    static Color IntToColor(int v)
    {
        uint u = (uint)v;
        return new Color(((u >> 24) & 0xFF) / 255f, ((u >> 16) & 0xFF) / 255f, ((u >> 8) & 0xFF) / 255f, (u & 0xFF) / 255f);
    }

    static Color RgbToColor(int rgb)
    {
        return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
    }

    static Color HexToColor(string hex)
    {
        string s = (hex ?? "").Trim();
        if (s.StartsWith("#")) s = s.Substring(1);
        else if (s.StartsWith("0x") || s.StartsWith("0X")) s = s.Substring(2);
        uint v;
        if ((s.Length != 6 && s.Length != 8) || !uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
        {
            throw new ArgumentException("bad colour \"" + hex + "\"");
        }
        if (s.Length == 6) v = (v << 8) | 0xFF;
        return IntToColor((int)v);
    }

    static Color BytesToColor(string text)
    {
        string[] parts = (text ?? "").Split(',');
        if (parts.Length < 3 || parts.Length > 4) throw new ArgumentException("bad colour \"" + text + "\"");
        float[] v = { 1f, 1f, 1f, 1f };
        for (int i = 0; i < parts.Length; i++)
        {
            v[i] = Mathf.Clamp(float.Parse(parts[i].Trim(), CultureInfo.InvariantCulture), 0f, 255f) / 255f;
        }
        return new Color(v[0], v[1], v[2], v[3]);
    }

    #endregion 颜色

    #region 文字、控件

    /// <summary>
    /// 文字描边/阴影(UILabel.Effect：0 无，1 阴影，2 描边，3 八向描边)，可带颜色(RGBA 整数)和偏移
    /// </summary>
    public static void SetLabelEffectStyle(UILabel label, int style)
    {
        if (label) label.effectStyle = (UILabel.Effect)style;
    }

    public static void SetLabelEffectStyle(UILabel label, int style, int rgba)
    {
        if (!label) return;
        label.effectColor = IntToColor(rgba);
        label.effectStyle = (UILabel.Effect)style;
    }

    public static void SetLabelEffectStyle(UILabel label, int style, int rgba, float x, float y)
    {
        if (!label) return;
        label.effectDistance = new Vector2(x, y);
        SetLabelEffectStyle(label, style, rgba);
    }

    /// <summary>
    /// 满屏 UI 尺寸(UI 单位)：高为 UIRoot 的有效高度，宽按屏幕宽高比
    /// </summary>
    public static Vector2 CaluFullUISize(UIRoot root)
    {
        float h = root ? root.activeHeight : Screen.height;
        float w = Screen.height > 0 ? h * Screen.width / Screen.height : h;
        return new Vector2(w, h);
    }

    /// <summary>
    /// 文字排版后的行数
    /// </summary>
    public static int GetLabelLine(UILabel label)
    {
        if (!label) return 0;
        string text = label.processedText;
        return string.IsNullOrEmpty(text) ? 0 : text.Split('\n').Length;
    }

    /// <summary>
    /// 控件轴心(UIWidget.Pivot 的值)，屏幕位置不变
    /// </summary>
    public static void SetPivot(UIWidget w, int pivot)
    {
        if (w) w.pivot = (UIWidget.Pivot)pivot;
    }

    /// <summary>
    /// 滚动视图内容的对齐轴心，随即按它复位
    /// </summary>
    public static void SetPivotSC(UIScrollView sv, int pivot)
    {
        if (!sv) return;
        sv.contentPivot = (UIWidget.Pivot)pivot;
        sv.ResetPosition();
    }

    public static void SetPivotGR(UIGrid grid, int pivot)
    {
        if (!grid) return;
        grid.pivot = (UIWidget.Pivot)pivot;
        grid.Reposition();
    }

    public static void SetPivotTB(UITable table, int pivot)
    {
        if (!table) return;
        table.pivot = (UIWidget.Pivot)pivot;
        table.Reposition();
    }

    /// <summary>
    /// 图文混排回调：取符号、符号排版结果
    /// </summary>
    public static void SetImgTextExcuteMethod(NGUIText.OnGetBMSymbolCallBack getSymbol, NGUIText.OnExcuteBMSymbolCallBack excute)
    {
        NGUIText.GetBMSymbolCallBack = getSymbol;
        NGUIText.GetExcuteBMSymbolCallBack = excute;
    }

    private static Func<string, UIAtlas> _getAtlas;
    private static readonly Dictionary<string, UIAtlas> _atlasCache = new Dictionary<string, UIAtlas>();

    /// <summary>
    /// 设置按名字取图集的方法(Lua 提供)
    /// </summary>
    public static void SetGetAtlas(Func<string, UIAtlas> getAtlas)
    {
        _getAtlas = getAtlas;
        _atlasCache.Clear();
    }

    /// <summary>
    /// 按名字取图集(经 SetGetAtlas 设置的方法，结果缓存到图集被销毁为止)
    /// </summary>
    public static UIAtlas GetAtlas(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        UIAtlas atlas;
        if (_atlasCache.TryGetValue(name, out atlas) && atlas) return atlas;
        atlas = _getAtlas != null ? _getAtlas(name) : null;
        if (atlas) _atlasCache[name] = atlas;
        else _atlasCache.Remove(name);
        return atlas;
    }

    /// <summary>
    /// 按当前文字设置(最近一次排版的字号、间距)量出文字尺寸
    /// </summary>
    public static Vector2 GetTextSize(string text)
    {
        NGUIText.Update();
        return NGUIText.CalculatePrintedSize(text);
    }

    /// <summary>
    /// 精灵类型(UIBasicSprite.Type：0 简单，1 九宫，2 平铺，3 填充，4 高级)
    /// </summary>
    public static void SetSpType(UIBasicSprite sp, int type)
    {
        if (sp) sp.type = (UIBasicSprite.Type)type;
    }

    /// <summary>
    /// 在 go 下加一个精灵，深度在最上层；name 为 "图集名/精灵名" 时图集经 GetAtlas 取得
    /// </summary>
    public static UISprite AddSp(GameObject go, string name)
    {
        if (!go) return null;
        UIAtlas atlas = null;
        string spriteName = name;
        int slash = name != null ? name.LastIndexOf('/') : -1;
        if (slash >= 0)
        {
            atlas = GetAtlas(name.Substring(0, slash));
            spriteName = name.Substring(slash + 1);
        }
        return NGUITools.AddSprite(go, atlas, spriteName);
    }

    public static UISprite AddSp(Component comp, string name)
    {
        return AddSp(GoOf(comp), name);
    }

    /// <summary>
    /// 文字(为 null 时用标签自己的文字)放得下就原样返回，否则截短并加 "..." 到放得下为止
    /// </summary>
    public static string GetSaveStr(UILabel label, string text)
    {
        if (!label) return text;
        string s = text ?? label.text;
        if (string.IsNullOrEmpty(s)) return s;
        label.UpdateNGUIText();
        string fitted;
        if (NGUIText.WrapText(s, out fitted)) return s;
        for (int n = s.Length - 1; n > 0; n--)
        {
            string cut = s.Substring(0, n) + "...";
            if (NGUIText.WrapText(cut, out fitted)) return cut;
        }
        return "";
    }

    /// <summary>
    /// 下一个可用的控件深度(go 下最大深度 + 1)
    /// </summary>
    public static int CalculateNextDepth(GameObject go)
    {
        return NGUITools.CalculateNextDepth(go);
    }

    public static int CalculateNextDepth(Component comp)
    {
        return NGUITools.CalculateNextDepth(GoOf(comp));
    }

    /// <summary>
    /// 把 ui 放到 target 控件范围的 pivot 一侧(UIWidget.Pivot 的值)，ui 以相对的一侧贴上去，再加偏移；
    /// 如 pivot 为 Right 时 ui 的左边贴在 target 的右边
    /// </summary>
    public static void SetUIPosAboutTrans(GameObject ui, GameObject target, int pivot, float offsetX, float offsetY)
    {
        Transform u = TransOf(ui);
        Transform t = TransOf(target);
        if (!u || !t) return;
        Bounds tb = u.parent ? NGUIMath.CalculateRelativeWidgetBounds(u.parent, t) : NGUIMath.CalculateAbsoluteWidgetBounds(t);
        Bounds ub = NGUIMath.CalculateRelativeWidgetBounds(u, u);
        Vector2 po = NGUIMath.GetPivotOffset((UIWidget.Pivot)pivot);
        Vector3 s = u.localScale;
        float ax = Mathf.Lerp(tb.min.x, tb.max.x, po.x);
        float ay = Mathf.Lerp(tb.min.y, tb.max.y, po.y);
        float ox = Mathf.Lerp(ub.min.x, ub.max.x, 1f - po.x) * s.x;
        float oy = Mathf.Lerp(ub.min.y, ub.max.y, 1f - po.y) * s.y;
        u.localPosition = new Vector3(ax - ox + offsetX, ay - oy + offsetY, u.localPosition.z);
    }

    public static void SetUIPosAboutTrans(Component ui, Component target, int pivot, float offsetX, float offsetY)
    {
        SetUIPosAboutTrans(GoOf(ui), GoOf(target), pivot, offsetX, offsetY);
    }

    public static void SetUIPosAboutTrans(Component ui, GameObject target, int pivot, float offsetX, float offsetY)
    {
        SetUIPosAboutTrans(GoOf(ui), target, pivot, offsetX, offsetY);
    }

    public static float GetScreenWidth()
    {
        return Screen.width;
    }

    public static float GetScreenHeight()
    {
        return Screen.height;
    }

    /// <summary>
    /// UIRoot 的设计宽度(没有 UIRoot 时为屏幕宽)
    /// </summary>
    public static float GetManualWidth()
    {
        return UIRoot.list.Count > 0 ? UIRoot.list[0].manualWidth : Screen.width;
    }

    public static float GetManualHeight()
    {
        return UIRoot.list.Count > 0 ? UIRoot.list[0].manualHeight : Screen.height;
    }

    /// <summary>
    /// 内容 (w, h) 放进控件时的等比缩放系数
    /// </summary>
    public static float GetWidgetScale(UIWidget w, float widgetW, float widgetH)
    {
        if (!w || widgetW <= 0f || widgetH <= 0f) return 1f;
        return Mathf.Min(w.width / widgetW, w.height / widgetH);
    }

    public static float GetMousePositionY()
    {
        return Input.mousePosition.y;
    }

    #endregion 文字、控件

    #region 布局、滚动、面板

    /// <summary>
    /// 重新排列：UIGrid / UITable / UIWrapContent，并刷新所在滚动视图的范围
    /// </summary>
    public static void Reposition(GameObject go)
    {
        if (!go) return;
        UIGrid grid = go.GetComponent<UIGrid>();
        if (grid) grid.Reposition();
        UITable table = go.GetComponent<UITable>();
        if (table) table.Reposition();
        UIWrapContent wrap = go.GetComponent<UIWrapContent>();
        if (wrap) wrap.SortBasedOnScrollMovement();
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(go);
        if (sv)
        {
            sv.InvalidateBounds();
            sv.UpdateScrollbars(true);
        }
    }

    public static void Reposition(Component comp)
    {
        Reposition(GoOf(comp));
    }

    /// <summary>
    /// 让 target 进入面板的裁剪区，有移动时返回 true
    /// </summary>
    public static bool ConstrainTargetToBounds(UIPanel panel, GameObject target, bool immediate = true)
    {
        if (!panel || !target) return false;
        return panel.ConstrainTargetToBounds(target.transform, immediate);
    }

    public static bool ConstrainTargetToBounds(UIPanel panel, Component target, bool immediate = true)
    {
        return ConstrainTargetToBounds(panel, GoOf(target), immediate);
    }

    /// <summary>
    /// 把 target 移到面板中心(只动允许的方向)，结束后回调
    /// </summary>
    public static void CenterOn(UIPanel panel, Component target, bool horizontal = true, bool vertical = true, CAction action = null)
    {
        Transform t = TransOf(target);
        if (!panel || !t)
        {
            if (action != null) action();
            return;
        }
        Vector4 cr = panel.finalClipRegion;
        Vector3 p = panel.cachedTransform.InverseTransformPoint(t.position);
        Vector3 offset = new Vector3(horizontal ? cr.x - p.x : 0f, vertical ? cr.y - p.y : 0f, 0f);
        MovePanel(panel, offset, false, action);
    }

    public static void CenterOn(UIPanel panel, GameObject target, bool horizontal = true, bool vertical = true, CAction action = null)
    {
        CenterOn(panel, TransOf(target), horizontal, vertical, action);
    }

    /// <summary>
    /// 滚动面板让 go 的 pivot 一侧贴到裁剪区的同一侧；onlyOutside 时只在 go 越过那一侧时移动
    /// </summary>
    public static void KeepToTheSide(UIPanel panel, GameObject go, UIWidget.Pivot pivot = UIWidget.Pivot.Center, CAction action = null, bool immediate = false, bool onlyOutside = false)
    {
        if (!panel || !go)
        {
            if (action != null) action();
            return;
        }
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform, go.transform);
        Vector3 offset = CalculateOffset(panel, (Vector2)b.min, (Vector2)b.max, pivot, onlyOutside);
        MovePanel(panel, offset, immediate, action);
    }

    /// <summary>
    /// 让 go 的控件范围进入裁剪区所需的偏移
    /// </summary>
    public static Vector3 CalculateOffset(UIPanel panel, GameObject go)
    {
        if (!panel || !go) return Vector3.zero;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform, go.transform);
        return panel.CalculateConstrainOffset(b.min, b.max);
    }

    /// <summary>
    /// 面板空间的矩形 [min, max] 进入裁剪区所需的偏移
    /// </summary>
    public static Vector3 CalculateOffset(UIPanel panel, Vector2 min, Vector2 max)
    {
        return panel ? panel.CalculateConstrainOffset(min, max) : Vector3.zero;
    }

    /// <summary>
    /// go 的控件范围的 pivot 一侧对齐到裁剪区同一侧所需的偏移
    /// </summary>
    public static Vector3 CalculateOffset(UIPanel panel, GameObject go, UIWidget.Pivot pivot)
    {
        if (!panel || !go) return Vector3.zero;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform, go.transform);
        return CalculateOffset(panel, (Vector2)b.min, (Vector2)b.max, pivot, false);
    }

    public static Vector3 CalculateOffset(UIPanel panel, GameObject go, int pivot)
    {
        return CalculateOffset(panel, go, (UIWidget.Pivot)pivot);
    }

    /// <summary>
    /// 矩形 [min, max] 的 pivot 一侧对齐到裁剪区(除去柔边)同一侧所需的偏移；左右只算 x，上下只算 y，
    /// 角和中心两个方向都算。onlyOutside 时矩形没越过那一侧的方向为 0。
    /// </summary>
    public static Vector3 CalculateOffset(UIPanel panel, Vector2 min, Vector2 max, UIWidget.Pivot pivot, bool onlyOutside = false)
    {
        if (!panel) return Vector3.zero;
        Vector4 cr = panel.finalClipRegion;
        Vector2 soft = panel.clipping == UIDrawCall.Clipping.SoftClip ? panel.clipSoftness : Vector2.zero;
        float left = cr.x - cr.z * 0.5f + soft.x, right = cr.x + cr.z * 0.5f - soft.x;
        float bottom = cr.y - cr.w * 0.5f + soft.y, top = cr.y + cr.w * 0.5f - soft.y;
        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        Vector3 offset = Vector3.zero;
        bool isX = pivot != UIWidget.Pivot.Top && pivot != UIWidget.Pivot.Bottom;
        bool isY = pivot != UIWidget.Pivot.Left && pivot != UIWidget.Pivot.Right;
        if (isX) offset.x = Mathf.Lerp(left, right, po.x) - Mathf.Lerp(min.x, max.x, po.x);
        if (isY) offset.y = Mathf.Lerp(bottom, top, po.y) - Mathf.Lerp(min.y, max.y, po.y);
        if (onlyOutside)
        {
            // 只在越界时移动：左侧越界时偏移为正，右侧越界时为负，其余情况不动
            if (po.x == 0f && offset.x < 0f) offset.x = 0f;
            else if (po.x == 1f && offset.x > 0f) offset.x = 0f;
            else if (po.x == 0.5f && min.x >= left && max.x <= right) offset.x = 0f;
            if (po.y == 0f && offset.y < 0f) offset.y = 0f;
            else if (po.y == 1f && offset.y > 0f) offset.y = 0f;
            else if (po.y == 0.5f && min.y >= bottom && max.y <= top) offset.y = 0f;
        }
        return offset;
    }

    /// <summary>
    /// 按偏移滚动面板(内容移动，裁剪区不动)：immediate 时马上移动，否则弹簧过去；完成后回调
    /// </summary>
    static void MovePanel(UIPanel panel, Vector3 offset, bool immediate, CAction action)
    {
        UIScrollView sv = panel.GetComponent<UIScrollView>();
        if (sv)
        {
            if (!sv.canMoveHorizontally) offset.x = 0f;
            if (!sv.canMoveVertically) offset.y = 0f;
            sv.currentMomentum = Vector3.zero;
            sv.DisableSpring();
        }
        offset.z = 0f;
        if (offset.sqrMagnitude < 0.0001f || immediate)
        {
            if (offset.sqrMagnitude >= 0.0001f) MoveRelative(panel, offset);
            if (action != null) action();
            return;
        }
        SpringPanel sp = SpringPanel.Begin(panel.cachedGameObject, panel.cachedTransform.localPosition + offset, 8f);
        if (action != null) sp.onFinished = () => action();
    }

    static void MoveRelative(UIPanel panel, Vector3 offset)
    {
        UIScrollView sv = panel.GetComponent<UIScrollView>();
        if (sv)
        {
            sv.MoveRelative(offset);
            return;
        }
        panel.cachedTransform.localPosition += offset;
        Vector2 co = panel.clipOffset;
        panel.clipOffset = new Vector2(co.x - offset.x, co.y - offset.y);
    }

    /// <summary>
    /// 把面板的裁剪偏移设为 (x, y)，内容反向移动(即滚动到该位置)
    /// </summary>
    public static void UiPoolSetClipOffset(UIPanel panel, float x, float y)
    {
        if (!panel) return;
        UIScrollView sv = panel.GetComponent<UIScrollView>();
        if (sv)
        {
            sv.DisableSpring();
            sv.currentMomentum = Vector3.zero;
        }
        Vector2 co = panel.clipOffset;
        MoveRelative(panel, new Vector3(co.x - x, co.y - y, 0f));
    }

    /// <summary>
    /// 面板复位：有滚动视图时按内容轴心复位，否则裁剪偏移归零
    /// </summary>
    public static void ResetPanel(UIPanel panel)
    {
        if (!panel) return;
        UIScrollView sv = panel.GetComponent<UIScrollView>();
        if (sv)
        {
            sv.DisableSpring();
            sv.currentMomentum = Vector3.zero;
            sv.ResetPosition();
            sv.UpdateScrollbars(true);
            return;
        }
        UiPoolSetClipOffset(panel, 0f, 0f);
    }

    /// <summary>
    /// 上方还有超出裁剪区 threshold 以上的内容(还能往上看)
    /// </summary>
    public static bool CanMoveUp(UIScrollView sv, float threshold)
    {
        return ScrollCanMove(sv, 0, threshold);
    }

    public static bool CanMoveDown(UIScrollView sv, float threshold)
    {
        return ScrollCanMove(sv, 1, threshold);
    }

    public static bool CanMoveLeft(UIScrollView sv, float threshold)
    {
        return ScrollCanMove(sv, 2, threshold);
    }

    public static bool CanMoveRight(UIScrollView sv, float threshold)
    {
        return ScrollCanMove(sv, 3, threshold);
    }

    /// <summary>
    /// 某方向(0 上，1 下，2 左，3 右)是否还有超出裁剪区(除去柔边) threshold 以上的内容
    /// </summary>
    public static bool ScrollCanMove(UIScrollView sv, int dir, float threshold)
    {
        if (!sv || !sv.panel) return false;
        sv.InvalidateBounds();
        Bounds b = sv.bounds;
        UIPanel panel = sv.panel;
        Vector4 cr = panel.finalClipRegion;
        Vector2 soft = panel.clipping == UIDrawCall.Clipping.SoftClip ? panel.clipSoftness : Vector2.zero;
        switch (dir)
        {
            case 0: return b.max.y - (cr.y + cr.w * 0.5f - soft.y) > threshold;
            case 1: return (cr.y - cr.w * 0.5f + soft.y) - b.min.y > threshold;
            case 2: return (cr.x - cr.z * 0.5f + soft.x) - b.min.x > threshold;
            case 3: return b.max.x - (cr.x + cr.z * 0.5f - soft.x) > threshold;
        }
        return false;
    }

    /// <summary>
    /// UI 节点 follower 每帧跟随世界节点 target 的屏幕位置(见 WorldToScreenPoint)；target 为 null 时停止跟随
    /// </summary>
    public static Transform FollowTarget(Transform follower, Transform target)
    {
        if (!follower) return null;
        UIFollowTarget f = NGUITools.AddMissingComponent<UIFollowTarget>(follower.gameObject);
        f.target = target;
        f.enabled = target != null;
        if (target) WorldToScreenPoint(target, follower);
        return follower;
    }

    /// <summary>
    /// FollowTarget 挂上的跟随组件
    /// </summary>
    public class UIFollowTarget : MonoBehaviour
    {
        public Transform target;

        void LateUpdate()
        {
            if (target) WorldToScreenPoint(target, transform);
            else enabled = false;
        }
    }

    #endregion 布局、滚动、面板

    #region 动画

    /// <summary>
    /// Tweener 的动画类型
    /// </summary>
    public enum TweenType
    {
        Position = 0,
        Scale = 1,
        Rotation = 2,
        Alpha = 3,
        Color = 4,
    }

    /// <summary>
    /// 对象上的任一 UITweener
    /// </summary>
    public static UITweener Tweener(GameObject go)
    {
        return go ? go.GetComponent<UITweener>() : null;
    }

    public static UITweener Tweener(Component comp)
    {
        return Tweener(GoOf(comp));
    }

    /// <summary>
    /// 对象上某类型的 UITweener(没有时为 null)
    /// </summary>
    public static UITweener Tweener(GameObject go, int type)
    {
        return go ? (UITweener)go.GetComponent(TweenComponent(type)) : null;
    }

    public static UITweener Tweener(Component comp, int type)
    {
        return Tweener(GoOf(comp), type);
    }

    /// <summary>
    /// 从 from 到 to 播一段 UI 动画(正向一次，或 pingPong 时往返循环)，返回动画组件。
    /// from/to 为 nil 时取当前值；位置/缩放/旋转(欧拉角)为 {x,y,z}，透明度为数值，颜色为 {r,g,b,a}(0~1)或 RGBA 整数。
    /// </summary>
    public static UITweener Tweener(GameObject go, int type, object from, object to = null, float duration = 1f, float delay = 0f, bool pingPong = false)
    {
        if (!go) return null;
        UITweener tw;
        switch ((TweenType)type)
        {
            case TweenType.Position:
                TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(go);
                tp.worldSpace = false;
                tp.from = ToVector3(from, tp.value);
                tp.to = ToVector3(to, tp.value);
                tw = tp;
                break;
            case TweenType.Scale:
                TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(go);
                ts.from = ToVector3(from, ts.value);
                ts.to = ToVector3(to, ts.value);
                tw = ts;
                break;
            case TweenType.Rotation:
                TweenRotation tr = NGUITools.AddMissingComponent<TweenRotation>(go);
                tr.from = ToVector3(from, tr.value.eulerAngles);
                tr.to = ToVector3(to, tr.value.eulerAngles);
                tw = tr;
                break;
            case TweenType.Alpha:
                TweenAlpha ta = NGUITools.AddMissingComponent<TweenAlpha>(go);
                ta.from = ToFloat(from, ta.value);
                ta.to = ToFloat(to, ta.value);
                tw = ta;
                break;
            case TweenType.Color:
                TweenColor tc = NGUITools.AddMissingComponent<TweenColor>(go);
                tc.from = ToColor(from, tc.value);
                tc.to = ToColor(to, tc.value);
                tw = tc;
                break;
            default:
                throw new ArgumentException("unknown tween type " + type);
        }
        tw.duration = duration;
        tw.delay = delay;
        tw.method = UITweener.Method.Linear;
        tw.style = pingPong ? UITweener.Style.PingPong : UITweener.Style.Once;
        tw.tweenFactor = 0f;
        tw.ResetToBeginning();
        tw.PlayForward();
        return tw;
    }

    public static UITweener Tweener(Component comp, int type, object from, object to = null, float duration = 1f, float delay = 0f, bool pingPong = false)
    {
        return Tweener(GoOf(comp), type, from, to, duration, delay, pingPong);
    }

    static Type TweenComponent(int type)
    {
        switch ((TweenType)type)
        {
            case TweenType.Position: return typeof(TweenPosition);
            case TweenType.Scale: return typeof(TweenScale);
            case TweenType.Rotation: return typeof(TweenRotation);
            case TweenType.Alpha: return typeof(TweenAlpha);
            case TweenType.Color: return typeof(TweenColor);
        }
        throw new ArgumentException("unknown tween type " + type);
    }

    /// <summary>
    /// 数值动画：0 → endval，每帧 funcs(值)，结束 endFuncs()。
    /// loopType：1 播一次，0 无限重播，2 无限往返，3 无限累加；snap 时取整。
    /// </summary>
    public static DG.Tweening.Tweener OnPlayDOTween(float endval, float time, float delay, LuaFunction funcs, LuaFunction endFuncs, byte loopType, bool snap)
    {
        DG.Tweening.Tweener t = DOTween.To(v =>
        {
            if (funcs != null) funcs.Call(v);
        }, 0f, endval, time);
        t.SetDelay(delay);
        t.SetEase(Ease.Linear);
        t.SetOptions(snap);
        switch (loopType)
        {
            case 0: t.SetLoops(-1, LoopType.Restart); break;
            case 2: t.SetLoops(-1, LoopType.Yoyo); break;
            case 3: t.SetLoops(-1, LoopType.Incremental); break;
        }
        if (endFuncs != null) t.OnComplete(() => endFuncs.Call());
        return t;
    }

    /// <summary>
    /// 把 mover 在 time 秒内移到 target 的世界位置，到达后回调 clbFunc()；isInit 时先停掉 mover 上的其他移动
    /// </summary>
    public static Tween OnPlayDoMove(Transform mover, Transform target, float time, LuaFunction clbFunc, bool isInit)
    {
        if (!mover || !target) return null;
        if (isInit) mover.DOKill();
        DG.Tweening.Tweener t = mover.DOMove(target.position, time);
        t.SetEase(Ease.Linear);
        if (clbFunc != null) t.OnComplete(() => clbFunc.Call());
        return t;
    }

    public static Tween OnPlayDoMove(GameObject mover, Transform target, float time, LuaFunction clbFunc, bool isInit)
    {
        return OnPlayDoMove(TransOf(mover), target, time, clbFunc, isInit);
    }

    /// <summary>
    /// 把 objHero 在 time 秒内移到世界坐标 (endX, endY, endZ)，到达后回调
    /// </summary>
    public static void OnPlayDoMove(GameObject objHero, float endX, float endY, float endZ, float time, LuaFunction clbFunc)
    {
        if (!objHero) return;
        DG.Tweening.Tweener t = objHero.transform.DOMove(new Vector3(endX, endY, endZ), time);
        t.SetEase(Ease.Linear);
        if (clbFunc != null) t.OnComplete(() => clbFunc.Call());
    }

    /// <summary>
    /// UI 上的粒子特效：CParticles 的深度偏移；beReset 时从头播放；paused 时暂停，否则播放；
    /// speed 为播放速度；timeOut 大于 0 时到时销毁
    /// </summary>
    public static void SetCParticles(GameObject subPar, int sortingOrderOffset, bool beReset, bool paused, float speed, float timeOut)
    {
        if (!subPar) return;
        CParticles cp = NGUITools.AddMissingComponent<CParticles>(subPar);
        cp.offsetDepth = sortingOrderOffset;
        ParticleSystem[] systems = subPar.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < systems.Length; i++)
        {
            ParticleSystem ps = systems[i];
            ps.playbackSpeed = speed;
            if (beReset) ps.Stop(false);
            if (paused) ps.Pause(false);
            else ps.Play(false);
        }
        if (subPar.activeInHierarchy) cp.RefreshDepth();
        if (timeOut > 0f) UnityEngine.Object.Destroy(subPar, timeOut);
    }

    public static void SetCParticles(Component subPar, int sortingOrderOffset, bool beReset, bool paused, float speed, float timeOut)
    {
        SetCParticles(GoOf(subPar), sortingOrderOffset, beReset, paused, speed, timeOut);
    }

    static Vector3 ToVector3(object o, Vector3 def)
    {
        if (o == null) return def;
        if (o is Vector3) return (Vector3)o;
        if (o is Vector2) return (Vector2)o;
        LuaTable t = o as LuaTable;
        if (t != null)
        {
            return new Vector3(ToFloat(t["x"] ?? t[1], def.x), ToFloat(t["y"] ?? t[2], def.y), ToFloat(t["z"] ?? t[3], def.z));
        }
        throw new ArgumentException("cannot read a vector from " + o.GetType().Name);
    }

    static float ToFloat(object o, float def)
    {
        if (o == null) return def;
        if (o is IConvertible) return Convert.ToSingle(o, CultureInfo.InvariantCulture);
        throw new ArgumentException("cannot read a number from " + o.GetType().Name);
    }

    static Color ToColor(object o, Color def)
    {
        if (o == null) return def;
        if (o is Color) return (Color)o;
        if (o is double || o is int || o is long) return IntToColor((int)(long)Convert.ToDouble(o, CultureInfo.InvariantCulture));
        LuaTable t = o as LuaTable;
        if (t != null)
        {
            return new Color(ToFloat(t["r"] ?? t[1], def.r), ToFloat(t["g"] ?? t[2], def.g), ToFloat(t["b"] ?? t[3], def.b), ToFloat(t["a"] ?? t[4], def.a));
        }
        throw new ArgumentException("cannot read a colour from " + o.GetType().Name);
    }

    #endregion 动画

    #region 工具

    static GameObject GoOf(Component comp)
    {
        return comp ? comp.gameObject : null;
    }

    static Transform TransOf(GameObject go)
    {
        return go ? go.transform : null;
    }

    static Transform TransOf(Component comp)
    {
        return comp ? comp.transform : null;
    }

    static float Div(float a, float b)
    {
        return Mathf.Abs(b) > 1e-6f ? a / b : a;
    }

    #endregion 工具
}
