// Stand-in for NGUI's UICamera: the event system's shared state (current touch, hovered and
// selected objects, the input hooks and global event delegates), Notify to deliver an event
// message ("OnClick", "OnPress", ...) to an object, and the screen-resize notification. There is
// no raycasting: events are raised through Notify (or the Send* helpers).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ControlScheme { Mouse, Touch, Controller }
    public enum EventType { World_3D, UI_3D, World_2D, UI_2D }
    public enum ClickNotification { None, Always, BasedOnDelta }

    /// <summary>State of one pointer (mouse button or finger).</summary>
    public class MouseOrTouch
    {
        public KeyCode key = KeyCode.None;
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject last;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
        public float pressTime;
        public float clickTime;
        public ClickNotification clickNotification = ClickNotification.Always;
        public bool touchBegan = true;
        public bool pressStarted;
        public bool dragStarted;
        public int ignoreDelta;

        public bool isOverUI { get { return current != null && NGUITools.FindInParents<UIRoot>(current) != null; } }
    }

    /// <summary>A finger as reported by a custom touch source (GetInputTouch).</summary>
    public class Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public int tapCount;
    }

    public delegate bool GetKeyStateFunc(KeyCode key);
    public delegate float GetAxisFunc(string name);
    public delegate bool GetAnyKeyFunc();
    public delegate MouseOrTouch GetMouseDelegate(int button);
    public delegate MouseOrTouch GetTouchDelegate(int id, bool createIfMissing);
    public delegate void RemoveTouchDelegate(int id);
    public delegate void OnScreenResize();
    public delegate void OnCustomInput();
    public delegate void OnSchemeChange();
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
    public delegate void MoveDelegate(Vector2 delta);
    public delegate int GetTouchCountCallback();
    public delegate Touch GetTouchCallback(int index);

    /// <summary>Enabled UI cameras.</summary>
    public static readonly List<UICamera> list = new List<UICamera>();

    // Input hooks (left unset: there is no device input here; hosts may plug their own).
    public static GetKeyStateFunc GetKeyDown;
    public static GetKeyStateFunc GetKeyUp;
    public static GetKeyStateFunc GetKey;
    public static GetAxisFunc GetAxis;
    public static GetAnyKeyFunc GetAnyKeyDown;
    public static GetTouchCountCallback GetInputTouchCount;
    public static GetTouchCallback GetInputTouch;
    public static GetMouseDelegate GetMouse = delegate (int button) { return mMouse[Mathf.Clamp(button, 0, 2)]; };
    public static GetTouchDelegate GetTouch = FindTouch;
    public static RemoveTouchDelegate RemoveTouch = delegate (int id) { mTouches.Remove(id); };

    public static OnScreenResize onScreenResize;
    public static OnCustomInput onCustomInput;
    public static OnSchemeChange onSchemeChange;
    public static VoidDelegate onClick;
    public static VoidDelegate onDoubleClick;
    public static BoolDelegate onHover;
    public static BoolDelegate onPress;
    public static BoolDelegate onSelect;
    public static FloatDelegate onScroll;
    public static VectorDelegate onDrag;
    public static VoidDelegate onDragStart;
    public static ObjectDelegate onDragOver;
    public static ObjectDelegate onDragOut;
    public static VoidDelegate onDragEnd;
    public static ObjectDelegate onDrop;
    public static KeyCodeDelegate onKey;
    public static BoolDelegate onTooltip;
    public static MoveDelegate onMouseMove;

    public static UICamera current;
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -100;
    public static KeyCode currentKey = KeyCode.None;
    public static ControlScheme currentScheme = ControlScheme.Touch;
    public static Vector2 lastEventPosition;
    public static Vector3 lastWorldPosition;
    /// <summary>The last raycast hit (set by whoever raises events; there is no raycasting here).</summary>
    public static RaycastHit lastHit;
    public static GameObject hoveredObject;
    public static GameObject fallThrough;
    public static GameObject genericEventHandler;
    public static bool isDragging;

    static GameObject mSelected;
    static int mNotifying;
    static readonly MouseOrTouch[] mMouse = { new MouseOrTouch(), new MouseOrTouch(), new MouseOrTouch() };
    static readonly Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();
    static int mLastWidth = -1, mLastHeight = -1;

    public EventType eventType = EventType.UI_3D;
    public bool useMouse = true;
    public bool useTouch = true;
    public bool useKeyboard = true;
    public bool useController = true;
    public float dragThreshold = 4f;

    Camera mCam;

    public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

    public static UICamera first { get { return list.Count > 0 ? list[0] : null; } }
    public static Camera mainCamera { get { UICamera c = first; return c != null ? c.cachedCamera : null; } }
    public static UICamera eventHandler { get { return first; } }
    public static int touchCount { get { return mTouches.Count; } }
    public static IEnumerable<MouseOrTouch> activeTouches { get { return mTouches.Values; } }

    /// <summary>Changing the selection sends OnSelect(false) to the old object and OnSelect(true) to the new one.</summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null) { Notify(old, "OnSelect", false); if (onSelect != null) onSelect(old, false); }
            if (value != null) { Notify(value, "OnSelect", true); if (onSelect != null) onSelect(value, true); }
        }
    }

    static MouseOrTouch FindTouch(int id, bool createIfMissing)
    {
        MouseOrTouch t;
        if (!mTouches.TryGetValue(id, out t) && createIfMissing)
        {
            t = new MouseOrTouch();
            mTouches[id] = t;
        }
        return t;
    }

    public static bool IsPressed(GameObject go)
    {
        for (int i = 0; i < mMouse.Length; ++i) if (mMouse[i].pressed == go) return true;
        foreach (MouseOrTouch t in mTouches.Values) if (t.pressed == go) return true;
        return false;
    }

    /// <summary>Sends the message (with obj as its argument, or none when obj is null) to every
    /// component of go, and to the generic event handler.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (mNotifying > 10 || go == null || !go.activeInHierarchy) return;
        ++mNotifying;
        try
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
            if (genericEventHandler != null && genericEventHandler != go)
                genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
        finally { --mNotifying; }
    }

    /// <summary>Raises a full click on go as a touch would: press, release, click, with the global
    /// delegates and currentTouch set meanwhile.</summary>
    public static void SendClick(GameObject go)
    {
        MouseOrTouch t = GetTouch(0, true);
        t.current = go;
        t.pressed = go;
        t.delta = Vector2.zero;
        t.totalDelta = Vector2.zero;
        currentTouch = t;
        currentTouchID = 0;
        if (onPress != null) onPress(go, true);
        Notify(go, "OnPress", true);
        if (onPress != null) onPress(go, false);
        Notify(go, "OnPress", false);
        if (onClick != null) onClick(go);
        Notify(go, "OnClick", null);
        t.pressed = null;
        currentTouch = null;
        currentTouchID = -100;
    }

    /// <summary>Raises a drag of go by delta (in screen pixels): OnDragStart once, then OnDrag.</summary>
    public static void SendDrag(GameObject go, Vector2 delta)
    {
        MouseOrTouch t = GetTouch(0, true);
        t.current = go;
        t.pressed = go;
        t.lastPos = t.pos;
        t.pos += delta;
        t.delta = delta;
        t.totalDelta += delta;
        currentTouch = t;
        currentTouchID = 0;
        if (!t.dragStarted)
        {
            t.dragStarted = true;
            t.dragged = go;
            isDragging = true;
            if (onDragStart != null) onDragStart(go);
            Notify(go, "OnDragStart", null);
        }
        if (onDrag != null) onDrag(go, delta);
        Notify(go, "OnDrag", delta);
    }

    /// <summary>Ends a drag started with SendDrag: OnDragEnd, then the release.</summary>
    public static void SendDragEnd(GameObject go)
    {
        MouseOrTouch t = GetTouch(0, true);
        currentTouch = t;
        if (t.dragStarted)
        {
            if (onDragEnd != null) onDragEnd(go);
            Notify(go, "OnDragEnd", null);
        }
        Notify(go, "OnPress", false);
        t.dragStarted = false;
        t.dragged = null;
        t.pressed = null;
        t.totalDelta = Vector2.zero;
        isDragging = false;
        currentTouch = null;
    }

    protected virtual void OnEnable()
    {
        if (!list.Contains(this)) list.Add(this);
        current = first;
        currentCamera = mainCamera;
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
        current = first;
        currentCamera = mainCamera;
    }

    /// <summary>The first UI camera watches the screen size and fires onScreenResize when it changes.</summary>
    protected virtual void Update()
    {
        if (first != this) return;
        if (Screen.width == mLastWidth && Screen.height == mLastHeight) return;
        bool firstCheck = mLastWidth < 0;
        mLastWidth = Screen.width;
        mLastHeight = Screen.height;
        if (!firstCheck && onScreenResize != null) onScreenResize();
    }
}
