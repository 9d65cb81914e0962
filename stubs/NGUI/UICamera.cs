// Stand-in for NGUI's UICamera: the event system's shared state (current touch, hovered object,
// global click/press delegates), Notify to deliver an event message ("OnClick", "OnPress", ...)
// to an object, and the screen-resize notification. There is no raycasting: events are raised
// through Notify (or SendClick).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>State of one pointer (mouse button or finger).</summary>
    public class MouseOrTouch
    {
        public Vector2 totalDelta;
    }

    /// <summary>A finger as a custom touch source reports it (only the type is used here).</summary>
    public class Touch
    {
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

    public static GetTouchDelegate GetTouch = FindTouch;

    public static OnScreenResize onScreenResize;
    public static VoidDelegate onClick;
    public static BoolDelegate onPress;

    public static MouseOrTouch currentTouch;
    public static GameObject hoveredObject;
    public static GameObject genericEventHandler;

    static int mNotifying;
    static readonly Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();
    static int mLastWidth = -1, mLastHeight = -1;

    Camera mCam;

    public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

    public static UICamera first { get { return list.Count > 0 ? list[0] : null; } }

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
        t.totalDelta = Vector2.zero;
        currentTouch = t;
        if (onPress != null) onPress(go, true);
        Notify(go, "OnPress", true);
        if (onPress != null) onPress(go, false);
        Notify(go, "OnPress", false);
        if (onClick != null) onClick(go);
        Notify(go, "OnClick", null);
        currentTouch = null;
    }

    protected virtual void OnEnable()
    {
        if (!list.Contains(this)) list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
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
