/*
 * Declares one private static field for each of a long list of delegate and callback types, with
 * Init as the static entry point that runs Register. Every field is static, so a value stored in
 * one is shared by all code in the process rather than held per instance. None is given an
 * initializer, so each reads as null until code inside the class assigns it.
 */
using System;

public partial class DelegateFactory {
    /// <summary>
    /// Each field is private, so only members of DelegateFactory can read or assign it; its
    /// declared type decides which methods or lambdas can be stored there.
    /// </summary>
    private static System.Action actionDelegate;
    private static UnityEngine.Events.UnityAction unityActionDelegate;
    /// <summary>
    /// The int delegates are kept apart because delegate types are not interchangeable even when
    /// their parameters match: Predicate&lt;int&gt; returns bool, Action&lt;int&gt; returns
    /// nothing, Comparison&lt;int&gt; takes two ints and returns an int, and Func&lt;int, int&gt;
    /// maps one int to another.
    /// </summary>
    private static System.Predicate<int> intPredicate;
    private static System.Action<int> intAction;
    private static System.Comparison<int> intComparison;
    private static System.Func<int, int> intFunc;
    private static UICenterOnChild.OnCenterCallback centerOnChildCallback;
    private static UnityEngine.Camera.CameraCallback cameraCallback;
    private static UnityEngine.Application.LowMemoryCallback lowMemoryCallback;
    private static UnityEngine.Application.AdvertisingIdentifierCallback advertisingIdentifierCallback;
    private static UnityEngine.Application.LogCallback logCallback;
    private static UnityEngine.AudioClip.PCMReaderCallback pcmReaderCallback;
    private static UnityEngine.AudioClip.PCMSetPositionCallback pcmSetPositionCallback;
    private static UICamera.GetKeyStateFunc uiCameraGetKeyState;
    private static UICamera.GetAxisFunc uiCameraGetAxis;
    private static UICamera.GetAnyKeyFunc uiCameraGetAnyKey;
    private static UICamera.GetMouseDelegate uiCameraGetMouse;
    private static UICamera.GetTouchDelegate uiCameraGetTouch;
    private static UICamera.RemoveTouchDelegate uiCameraRemoveTouch;
    private static UICamera.OnScreenResize uiCameraScreenResize;
    private static UICamera.OnCustomInput uiCameraCustomInput;
    private static UICamera.OnSchemeChange uiCameraSchemeChange;
    private static UICamera.VoidDelegate uiCameraVoid;
    private static UICamera.BoolDelegate uiCameraBool;
    private static UICamera.FloatDelegate uiCameraFloat;
    private static UICamera.VectorDelegate uiCameraVector;
    private static UICamera.ObjectDelegate uiCameraObject;
    private static UICamera.KeyCodeDelegate uiCameraKeyCode;
    private static UICamera.MoveDelegate uiCameraMove;
    private static UICamera.GetTouchCountCallback uiCameraGetTouchCount;
    private static UICamera.GetTouchCallback uiCameraGetTouchCallback;
    private static UILabel.ModifierFunc labelModifier;
    private static UIWidget.OnDimensionsChanged widgetDimensionsChanged;
    private static UIWidget.OnPostFillCallback widgetPostFill;
    private static UIDrawCall.OnRenderCallback drawCallRender;
    private static UIWidget.HitCheck widgetHitCheck;
    private static NGUIText.OnGetBMSymbolCallBack getBMSymbol;
    private static NGUIText.OnExcuteBMSymbolCallBack executeBMSymbol;
    private static UIPanel.OnGeometryUpdated panelGeometryUpdated;
    private static UIPanel.OnClippingMoved panelClippingMoved;
    private static UIPanel.OnCreateMaterial panelCreateMaterial;
    private static UIDrawCall.OnCreateDrawCall createDrawCall;
    private static UIScrollView.OnDragNotification scrollViewDragNotification;
    private static UIProgressBar.OnDragFinished progressBarDragFinished;
    private static UIGrid.OnReposition gridReposition;
    /// <summary>
    /// Comparison&lt;Transform&gt; here and Comparison&lt;EventDelegate&gt; further down are
    /// distinct closed generic types, so each needs its own field even though both compare two
    /// values of one type.
    /// </summary>
    private static System.Comparison<UnityEngine.Transform> transformComparison;
    private static UITable.OnReposition tableReposition;
    private static UIToggle.Validate toggleValidate;
    private static UIEventListener.VoidDelegate listenerVoid;
    private static UIEventListener.BoolDelegate listenerBool;
    private static UIEventListener.FloatDelegate listenerFloat;
    private static UIEventListener.VectorDelegate listenerVector;
    private static UIEventListener.ObjectDelegate listenerObject;
    private static UIEventListener.KeyCodeDelegate listenerKeyCode;
    private static UIEventListener.RBoolDelegate listenerRBool;
    private static UIInput.OnValidate inputValidate;
    private static EventDelegate.Callback eventCallback;
    private static UIWrapContent.OnInitializeItem wrapContentInitializeItem;
    private static SpringPosition.OnFinished springPositionFinished;
    private static SpringPanel.OnFinished springPanelFinished;
    private static System.Predicate<EventDelegate> eventDelegatePredicate;
    private static System.Action<EventDelegate> eventDelegateAction;
    private static System.Comparison<EventDelegate> eventDelegateComparison;
    /// <summary>
    /// Each CAction instantiation, whether by type argument or by the number of arguments, is a
    /// separate type, so CAction&lt;string&gt; and CAction&lt;bool&gt;, or the non-generic CAction
    /// below, cannot share a field.
    /// </summary>
    private static CAction<UIDragDropItemEx, UIDragDropItemEx> dragDropItemPairAction;
    private static CAction<UIDragDropItemEx, UnityEngine.GameObject> dragDropItemObjectAction;
    private static CAction<UIDragDropItemEx> dragDropItemAction;
    private static CAction<UnityEngine.GameObject> gameObjectAction;
    private static CAction<string> stringAction;
    private static CAction<bool> boolAction;
    private static CAction<byte, string> byteStringAction;
    private static CAction<IEventArgs> eventArgsAction;
    private static CAction<bool, float, float> boolFloatFloatAction;
    private static CAction cAction;
    private static System.Func<string, UIAtlas> atlasGetter;
    private static System.Action<UnityEngine.Object> objectAction;
    /// <summary>
    /// RAction appears with four type arguments here and with two for the audio clip loader, and
    /// those are again separate types needing separate fields.
    /// </summary>
    private static RAction<UnityEngine.GameObject, int, int, bool> gameObjectIntIntRAction;
    private static System.Func<int, bool, int> intBoolFunc;
    private static RAction<string, UnityEngine.AudioClip> audioClipLoader;
    private static CAction<UnityEngine.AudioClip> audioClipAction;

    /// <summary>
    /// Public parameterless constructor with an empty body; it touches none of the static fields,
    /// so creating an instance sets nothing up.
    /// </summary>
    public DelegateFactory() {
    }

    /// <summary>
    /// Static entry point that only forwards to Register; it reads no state and has no guard, so
    /// each call runs Register again.
    /// </summary>
    public static void Init() {
        Register();
    }
}
