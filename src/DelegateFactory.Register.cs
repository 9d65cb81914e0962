/*
 * Fills four lookup tables that connect each supported delegate type to factory's members, all
 * from one call to Register. First the Type-keyed dict is emptied and refilled with DelegateCreate
 * wrappers. The same creator methods are then handed to DelegateTraits<T>.Init for each closed
 * delegate type, the matching Check_ methods to TypeTraits<T>.Init, and the matching Push_ methods
 * to StackTraits<T>.Push. The four groups list the same delegate types in the same order, one line
 * per type, so a new type needs a line in each group. Since the static Register uses dict and
 * factory unqualified, both are static members of DelegateFactory.
 */
using System;
using LuaInterface;

public partial class DelegateFactory
{
    /// <summary>
    /// Takes no arguments and returns nothing. Its whole effect is on static state: dict and the
    /// per-type slots of DelegateTraits, TypeTraits and StackTraits. A second call clears dict
    /// before adding again, so its Add calls meet an empty table. It repeats every Init call with
    /// fresh wrappers around the same methods, and reassigns every Push.
    /// </summary>
    public static void Register()
    {
        // Emptying dict first means each Register call rebuilds the table from nothing rather than
        // stacking new entries on top of ones from an earlier call. Every Add below therefore
        // starts from a table that holds none of the listed types.
        dict.Clear();
        // Each entry is keyed by the exact runtime System.Type of a delegate, so code that only
        // holds a Type object can find the matching creator. The value wraps the like-named
        // factory member in a DelegateCreate, the nested delegate type shared by every entry. For
        // example, typeof(System.Action) maps to a DelegateCreate whose target method is
        // factory.System_Action.
        dict.Add(typeof(System.Action), new DelegateFactory.DelegateCreate(factory.System_Action));
        // UnityAction and System.Action both take no parameters and return nothing, yet they are
        // distinct types. typeof gives them different keys, so each needs its own entry and its
        // own factory member. Neither one can stand in for the other in this table.
        dict.Add(typeof(UnityEngine.Events.UnityAction), new DelegateFactory.DelegateCreate(factory.UnityEngine_Events_UnityAction));
        // Int32, Boolean, Single and Byte resolve through the System import to int, bool, float
        // and byte. This explains the short suffixes in the factory names, such as
        // System_Predicate_int here. Writing Int32 or System.Int32 makes no difference to the key,
        // because both name the same type.
        dict.Add(typeof(System.Predicate<Int32>), new DelegateFactory.DelegateCreate(factory.System_Predicate_int));
        dict.Add(typeof(System.Action<Int32>), new DelegateFactory.DelegateCreate(factory.System_Action_int));
        // Each closed generic type is its own key. Comparison<Int32> here,
        // Comparison<UnityEngine.Transform> and Comparison<EventDelegate> below are three separate
        // entries with three separate factory members, even though they share the generic
        // definition.
        dict.Add(typeof(System.Comparison<Int32>), new DelegateFactory.DelegateCreate(factory.System_Comparison_int));
        // For Func the last type argument is the return type. Func<Int32, Int32> is therefore an
        // int-to-int function, and its factory name lists both arguments in order:
        // System_Func_int_int.
        dict.Add(typeof(System.Func<Int32, Int32>), new DelegateFactory.DelegateCreate(factory.System_Func_int_int));
        dict.Add(typeof(UICenterOnChild.OnCenterCallback), new DelegateFactory.DelegateCreate(factory.UICenterOnChild_OnCenterCallback));
        // Nested delegate types are named by their declaring type plus their own name. The factory
        // member name joins namespace, declaring type and delegate name with underscores:
        // UnityEngine.Camera.CameraCallback becomes UnityEngine_Camera_CameraCallback. The
        // Application and AudioClip callbacks that follow use the same rule.
        dict.Add(typeof(UnityEngine.Camera.CameraCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Camera_CameraCallback));
        dict.Add(typeof(UnityEngine.Application.LowMemoryCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_LowMemoryCallback));
        dict.Add(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_AdvertisingIdentifierCallback));
        dict.Add(typeof(UnityEngine.Application.LogCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_LogCallback));
        // The two AudioClip callbacks are different nested types, so each has its own key and
        // creator. This holds even though both belong to the same declaring class.
        dict.Add(typeof(UnityEngine.AudioClip.PCMReaderCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_AudioClip_PCMReaderCallback));
        dict.Add(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_AudioClip_PCMSetPositionCallback));
        // The UICamera delegates run from here through GetTouchCallback. Each one is a separate
        // nested type of UICamera and gets its own entry; none of them shares a creator with
        // another.
        dict.Add(typeof(UICamera.GetKeyStateFunc), new DelegateFactory.DelegateCreate(factory.UICamera_GetKeyStateFunc));
        dict.Add(typeof(UICamera.GetAxisFunc), new DelegateFactory.DelegateCreate(factory.UICamera_GetAxisFunc));
        dict.Add(typeof(UICamera.GetAnyKeyFunc), new DelegateFactory.DelegateCreate(factory.UICamera_GetAnyKeyFunc));
        dict.Add(typeof(UICamera.GetMouseDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_GetMouseDelegate));
        dict.Add(typeof(UICamera.GetTouchDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchDelegate));
        dict.Add(typeof(UICamera.RemoveTouchDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_RemoveTouchDelegate));
        dict.Add(typeof(UICamera.OnScreenResize), new DelegateFactory.DelegateCreate(factory.UICamera_OnScreenResize));
        dict.Add(typeof(UICamera.OnCustomInput), new DelegateFactory.DelegateCreate(factory.UICamera_OnCustomInput));
        dict.Add(typeof(UICamera.OnSchemeChange), new DelegateFactory.DelegateCreate(factory.UICamera_OnSchemeChange));
        // UICamera.VoidDelegate is a different type from UIEventListener.VoidDelegate further
        // down, despite the same short name. The factory names keep them apart with their
        // declaring-type prefix, UICamera_ versus UIEventListener_.
        dict.Add(typeof(UICamera.VoidDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_VoidDelegate));
        dict.Add(typeof(UICamera.BoolDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_BoolDelegate));
        dict.Add(typeof(UICamera.FloatDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_FloatDelegate));
        dict.Add(typeof(UICamera.VectorDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_VectorDelegate));
        dict.Add(typeof(UICamera.ObjectDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_ObjectDelegate));
        dict.Add(typeof(UICamera.KeyCodeDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_KeyCodeDelegate));
        dict.Add(typeof(UICamera.MoveDelegate), new DelegateFactory.DelegateCreate(factory.UICamera_MoveDelegate));
        dict.Add(typeof(UICamera.GetTouchCountCallback), new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchCountCallback));
        dict.Add(typeof(UICamera.GetTouchCallback), new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchCallback));
        // The widget, label, draw-call and panel delegates follow the same one-line pattern. Each
        // key's factory member carries the declaring type's name as its prefix.
        dict.Add(typeof(UILabel.ModifierFunc), new DelegateFactory.DelegateCreate(factory.UILabel_ModifierFunc));
        dict.Add(typeof(UIWidget.OnDimensionsChanged), new DelegateFactory.DelegateCreate(factory.UIWidget_OnDimensionsChanged));
        dict.Add(typeof(UIWidget.OnPostFillCallback), new DelegateFactory.DelegateCreate(factory.UIWidget_OnPostFillCallback));
        // The order here is not grouped strictly by declaring type: UIDrawCall sits between two
        // UIWidget entries. A Type-keyed lookup does not depend on insertion order. Keeping this
        // same order in the three later groups lets a reader check line by line that every type
        // has all four registrations.
        dict.Add(typeof(UIDrawCall.OnRenderCallback), new DelegateFactory.DelegateCreate(factory.UIDrawCall_OnRenderCallback));
        dict.Add(typeof(UIWidget.HitCheck), new DelegateFactory.DelegateCreate(factory.UIWidget_HitCheck));
        // The factory member name repeats the delegate name exactly as it is declared, so renaming
        // either one means updating the matching line in all four groups. Otherwise the references
        // to factory members stop compiling.
        dict.Add(typeof(NGUIText.OnGetBMSymbolCallBack), new DelegateFactory.DelegateCreate(factory.NGUIText_OnGetBMSymbolCallBack));
        dict.Add(typeof(NGUIText.OnExcuteBMSymbolCallBack), new DelegateFactory.DelegateCreate(factory.NGUIText_OnExcuteBMSymbolCallBack));
        dict.Add(typeof(UIPanel.OnGeometryUpdated), new DelegateFactory.DelegateCreate(factory.UIPanel_OnGeometryUpdated));
        dict.Add(typeof(UIPanel.OnClippingMoved), new DelegateFactory.DelegateCreate(factory.UIPanel_OnClippingMoved));
        dict.Add(typeof(UIPanel.OnCreateMaterial), new DelegateFactory.DelegateCreate(factory.UIPanel_OnCreateMaterial));
        dict.Add(typeof(UIDrawCall.OnCreateDrawCall), new DelegateFactory.DelegateCreate(factory.UIDrawCall_OnCreateDrawCall));
        // The scroll view, progress bar, grid and table callbacks below are each keyed by their
        // own nested type. UIGrid.OnReposition and UITable.OnReposition are two distinct keys even
        // though the short names match.
        dict.Add(typeof(UIScrollView.OnDragNotification), new DelegateFactory.DelegateCreate(factory.UIScrollView_OnDragNotification));
        dict.Add(typeof(UIProgressBar.OnDragFinished), new DelegateFactory.DelegateCreate(factory.UIProgressBar_OnDragFinished));
        dict.Add(typeof(UIGrid.OnReposition), new DelegateFactory.DelegateCreate(factory.UIGrid_OnReposition));
        // Comparison<UnityEngine.Transform> is registered between the two OnReposition delegates.
        // Its position in the list does not affect lookup, only the visual pairing with the later
        // groups.
        dict.Add(typeof(System.Comparison<UnityEngine.Transform>), new DelegateFactory.DelegateCreate(factory.System_Comparison_UnityEngine_Transform));
        dict.Add(typeof(UITable.OnReposition), new DelegateFactory.DelegateCreate(factory.UITable_OnReposition));
        dict.Add(typeof(UIToggle.Validate), new DelegateFactory.DelegateCreate(factory.UIToggle_Validate));
        // The UIEventListener delegates from here through RBoolDelegate mirror several UICamera
        // names, but they are separate types. Each needs its own entry here and in every later
        // group.
        dict.Add(typeof(UIEventListener.VoidDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_VoidDelegate));
        dict.Add(typeof(UIEventListener.BoolDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_BoolDelegate));
        dict.Add(typeof(UIEventListener.FloatDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_FloatDelegate));
        dict.Add(typeof(UIEventListener.VectorDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_VectorDelegate));
        dict.Add(typeof(UIEventListener.ObjectDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_ObjectDelegate));
        dict.Add(typeof(UIEventListener.KeyCodeDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_KeyCodeDelegate));
        dict.Add(typeof(UIEventListener.RBoolDelegate), new DelegateFactory.DelegateCreate(factory.UIEventListener_RBoolDelegate));
        dict.Add(typeof(UIInput.OnValidate), new DelegateFactory.DelegateCreate(factory.UIInput_OnValidate));
        // EventDelegate.Callback is a nested delegate of EventDelegate. The closed generics
        // System.Predicate, Action and Comparison over EventDelegate, a few lines below, are
        // unrelated keys with their own creators.
        dict.Add(typeof(EventDelegate.Callback), new DelegateFactory.DelegateCreate(factory.EventDelegate_Callback));
        dict.Add(typeof(UIWrapContent.OnInitializeItem), new DelegateFactory.DelegateCreate(factory.UIWrapContent_OnInitializeItem));
        dict.Add(typeof(SpringPosition.OnFinished), new DelegateFactory.DelegateCreate(factory.SpringPosition_OnFinished));
        dict.Add(typeof(SpringPanel.OnFinished), new DelegateFactory.DelegateCreate(factory.SpringPanel_OnFinished));
        // Predicate<EventDelegate>, Action<EventDelegate> and Comparison<EventDelegate> close
        // three different generic definitions over the same argument. That gives three keys and
        // three factory members.
        dict.Add(typeof(System.Predicate<EventDelegate>), new DelegateFactory.DelegateCreate(factory.System_Predicate_EventDelegate));
        dict.Add(typeof(System.Action<EventDelegate>), new DelegateFactory.DelegateCreate(factory.System_Action_EventDelegate));
        dict.Add(typeof(System.Comparison<EventDelegate>), new DelegateFactory.DelegateCreate(factory.System_Comparison_EventDelegate));
        // CAction with two type arguments is a different generic definition from CAction with one
        // and from the non-generic CAction. Among same-arity closings, a change in any argument
        // gives a new key. Here only the second argument separates this entry from the next.
        dict.Add(typeof(CAction<UIDragDropItemEx,UIDragDropItemEx>), new DelegateFactory.DelegateCreate(factory.CAction_UIDragDropItemEx_UIDragDropItemEx));
        dict.Add(typeof(CAction<UIDragDropItemEx,UnityEngine.GameObject>), new DelegateFactory.DelegateCreate(factory.CAction_UIDragDropItemEx_UnityEngine_GameObject));
        // CAction<UIDragDropItemEx> has arity one and is therefore distinct from both two-argument
        // CAction entries above. The same holds for the one-argument closings over GameObject,
        // String, Boolean, IEventArgs and AudioClip.
        dict.Add(typeof(CAction<UIDragDropItemEx>), new DelegateFactory.DelegateCreate(factory.CAction_UIDragDropItemEx));
        dict.Add(typeof(CAction<UnityEngine.GameObject>), new DelegateFactory.DelegateCreate(factory.CAction_UnityEngine_GameObject));
        // System.String yields the suffix string in the factory name, matching the int, bool and
        // float shorthand used elsewhere. Key identity still comes only from the type itself.
        dict.Add(typeof(CAction<System.String>), new DelegateFactory.DelegateCreate(factory.CAction_string));
        dict.Add(typeof(CAction<Boolean>), new DelegateFactory.DelegateCreate(factory.CAction_bool));
        // Argument order is part of the type: CAction<System.Byte,System.String> maps to
        // CAction_byte_string. A closing with the two arguments swapped would be a different key
        // needing its own entry.
        dict.Add(typeof(CAction<System.Byte,System.String>), new DelegateFactory.DelegateCreate(factory.CAction_byte_string));
        dict.Add(typeof(CAction<IEventArgs>), new DelegateFactory.DelegateCreate(factory.CAction_IEventArgs));
        // CAction<Boolean,Single,Single> is CAction<bool,float,float>, so its creator is
        // CAction_bool_float_float. The repeated float appears twice in the name, once per
        // argument.
        dict.Add(typeof(CAction<Boolean,Single,Single>), new DelegateFactory.DelegateCreate(factory.CAction_bool_float_float));
        // typeof(CAction) names the non-generic type, while factory.CAction is a member of the
        // factory object that happens to share that name. Member access on factory resolves to the
        // member, not to the type.
        dict.Add(typeof(CAction), new DelegateFactory.DelegateCreate(factory.CAction));
        // Func<System.String,UIAtlas> takes a string and returns a UIAtlas, because the last
        // argument of Func is the return type. The factory name lists the types in the same order
        // as written.
        dict.Add(typeof(System.Func<System.String,UIAtlas>), new DelegateFactory.DelegateCreate(factory.System_Func_string_UIAtlas));
        dict.Add(typeof(System.Action<UnityEngine.Object>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_Object));
        // RAction takes four type arguments here, and the factory name spells out all four in
        // order: UnityEngine_GameObject_int_int_bool.
        dict.Add(typeof(RAction<UnityEngine.GameObject,System.Int32,System.Int32,System.Boolean>), new DelegateFactory.DelegateCreate(factory.RAction_UnityEngine_GameObject_int_int_bool));
        dict.Add(typeof(System.Func<System.Int32,System.Boolean,System.Int32>), new DelegateFactory.DelegateCreate(factory.System_Func_int_bool_int));
        dict.Add(typeof(RAction<System.String,UnityEngine.AudioClip>), new DelegateFactory.DelegateCreate(factory.RAction_string_UnityEngine_AudioClip));
        // This is the last Add, so dict's contents end with this key. The DelegateTraits,
        // TypeTraits and StackTraits groups below must each list this same type as their final
        // line to stay in step.
        dict.Add(typeof(CAction<UnityEngine.AudioClip>), new DelegateFactory.DelegateCreate(factory.CAction_UnityEngine_AudioClip));

        // Each Init receives a new DelegateCreate wrapping the same factory method as the matching
        // dict entry. The two wrappers are separate objects but compare equal under
        // Delegate.Equals, since target and method match. Static members of a generic class are
        // separate for each closed T, so every type below gets its own DelegateTraits slot.
        LuaInterface.DelegateTraits<System.Action>.Init(new DelegateFactory.DelegateCreate(factory.System_Action));
        LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_Events_UnityAction));
        // Nested generic arguments close the trait class fully:
        // DelegateTraits<System.Predicate<Int32>> is a different closed type from
        // DelegateTraits<System.Action<Int32>>. The two calls reach different static slots.
        LuaInterface.DelegateTraits<System.Predicate<Int32>>.Init(new DelegateFactory.DelegateCreate(factory.System_Predicate_int));
        LuaInterface.DelegateTraits<System.Action<Int32>>.Init(new DelegateFactory.DelegateCreate(factory.System_Action_int));
        LuaInterface.DelegateTraits<System.Comparison<Int32>>.Init(new DelegateFactory.DelegateCreate(factory.System_Comparison_int));
        LuaInterface.DelegateTraits<System.Func<Int32, Int32>>.Init(new DelegateFactory.DelegateCreate(factory.System_Func_int_int));
        LuaInterface.DelegateTraits<UICenterOnChild.OnCenterCallback>.Init(new DelegateFactory.DelegateCreate(factory.UICenterOnChild_OnCenterCallback));
        LuaInterface.DelegateTraits<UnityEngine.Camera.CameraCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_Camera_CameraCallback));
        LuaInterface.DelegateTraits<UnityEngine.Application.LowMemoryCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_LowMemoryCallback));
        LuaInterface.DelegateTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_AdvertisingIdentifierCallback));
        LuaInterface.DelegateTraits<UnityEngine.Application.LogCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_LogCallback));
        LuaInterface.DelegateTraits<UnityEngine.AudioClip.PCMReaderCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_AudioClip_PCMReaderCallback));
        LuaInterface.DelegateTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Init(new DelegateFactory.DelegateCreate(factory.UnityEngine_AudioClip_PCMSetPositionCallback));
        // The UICamera block repeats here in the same order as in dict, one Init per delegate
        // type, each with the creator of the matching name.
        LuaInterface.DelegateTraits<UICamera.GetKeyStateFunc>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetKeyStateFunc));
        LuaInterface.DelegateTraits<UICamera.GetAxisFunc>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetAxisFunc));
        LuaInterface.DelegateTraits<UICamera.GetAnyKeyFunc>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetAnyKeyFunc));
        LuaInterface.DelegateTraits<UICamera.GetMouseDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetMouseDelegate));
        LuaInterface.DelegateTraits<UICamera.GetTouchDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchDelegate));
        LuaInterface.DelegateTraits<UICamera.RemoveTouchDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_RemoveTouchDelegate));
        LuaInterface.DelegateTraits<UICamera.OnScreenResize>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_OnScreenResize));
        LuaInterface.DelegateTraits<UICamera.OnCustomInput>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_OnCustomInput));
        LuaInterface.DelegateTraits<UICamera.OnSchemeChange>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_OnSchemeChange));
        LuaInterface.DelegateTraits<UICamera.VoidDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_VoidDelegate));
        LuaInterface.DelegateTraits<UICamera.BoolDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_BoolDelegate));
        LuaInterface.DelegateTraits<UICamera.FloatDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_FloatDelegate));
        LuaInterface.DelegateTraits<UICamera.VectorDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_VectorDelegate));
        LuaInterface.DelegateTraits<UICamera.ObjectDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_ObjectDelegate));
        LuaInterface.DelegateTraits<UICamera.KeyCodeDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_KeyCodeDelegate));
        LuaInterface.DelegateTraits<UICamera.MoveDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_MoveDelegate));
        LuaInterface.DelegateTraits<UICamera.GetTouchCountCallback>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchCountCallback));
        LuaInterface.DelegateTraits<UICamera.GetTouchCallback>.Init(new DelegateFactory.DelegateCreate(factory.UICamera_GetTouchCallback));
        // Each line pairs a trait type argument with the creator of the same suffix. Giving
        // DelegateTraits<UILabel.ModifierFunc> a creator built for another delegate would still
        // compile, because every creator is a DelegateCreate. The mistake would only show when
        // that creator ran.
        LuaInterface.DelegateTraits<UILabel.ModifierFunc>.Init(new DelegateFactory.DelegateCreate(factory.UILabel_ModifierFunc));
        LuaInterface.DelegateTraits<UIWidget.OnDimensionsChanged>.Init(new DelegateFactory.DelegateCreate(factory.UIWidget_OnDimensionsChanged));
        LuaInterface.DelegateTraits<UIWidget.OnPostFillCallback>.Init(new DelegateFactory.DelegateCreate(factory.UIWidget_OnPostFillCallback));
        LuaInterface.DelegateTraits<UIDrawCall.OnRenderCallback>.Init(new DelegateFactory.DelegateCreate(factory.UIDrawCall_OnRenderCallback));
        LuaInterface.DelegateTraits<UIWidget.HitCheck>.Init(new DelegateFactory.DelegateCreate(factory.UIWidget_HitCheck));
        LuaInterface.DelegateTraits<NGUIText.OnGetBMSymbolCallBack>.Init(new DelegateFactory.DelegateCreate(factory.NGUIText_OnGetBMSymbolCallBack));
        LuaInterface.DelegateTraits<NGUIText.OnExcuteBMSymbolCallBack>.Init(new DelegateFactory.DelegateCreate(factory.NGUIText_OnExcuteBMSymbolCallBack));
        LuaInterface.DelegateTraits<UIPanel.OnGeometryUpdated>.Init(new DelegateFactory.DelegateCreate(factory.UIPanel_OnGeometryUpdated));
        LuaInterface.DelegateTraits<UIPanel.OnClippingMoved>.Init(new DelegateFactory.DelegateCreate(factory.UIPanel_OnClippingMoved));
        LuaInterface.DelegateTraits<UIPanel.OnCreateMaterial>.Init(new DelegateFactory.DelegateCreate(factory.UIPanel_OnCreateMaterial));
        LuaInterface.DelegateTraits<UIDrawCall.OnCreateDrawCall>.Init(new DelegateFactory.DelegateCreate(factory.UIDrawCall_OnCreateDrawCall));
        LuaInterface.DelegateTraits<UIScrollView.OnDragNotification>.Init(new DelegateFactory.DelegateCreate(factory.UIScrollView_OnDragNotification));
        LuaInterface.DelegateTraits<UIProgressBar.OnDragFinished>.Init(new DelegateFactory.DelegateCreate(factory.UIProgressBar_OnDragFinished));
        LuaInterface.DelegateTraits<UIGrid.OnReposition>.Init(new DelegateFactory.DelegateCreate(factory.UIGrid_OnReposition));
        LuaInterface.DelegateTraits<System.Comparison<UnityEngine.Transform>>.Init(new DelegateFactory.DelegateCreate(factory.System_Comparison_UnityEngine_Transform));
        LuaInterface.DelegateTraits<UITable.OnReposition>.Init(new DelegateFactory.DelegateCreate(factory.UITable_OnReposition));
        LuaInterface.DelegateTraits<UIToggle.Validate>.Init(new DelegateFactory.DelegateCreate(factory.UIToggle_Validate));
        // As in dict, the UIEventListener delegates are registered separately from the UICamera
        // ones with the same short names. Each closed DelegateTraits type gets its own call.
        LuaInterface.DelegateTraits<UIEventListener.VoidDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_VoidDelegate));
        LuaInterface.DelegateTraits<UIEventListener.BoolDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_BoolDelegate));
        LuaInterface.DelegateTraits<UIEventListener.FloatDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_FloatDelegate));
        LuaInterface.DelegateTraits<UIEventListener.VectorDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_VectorDelegate));
        LuaInterface.DelegateTraits<UIEventListener.ObjectDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_ObjectDelegate));
        LuaInterface.DelegateTraits<UIEventListener.KeyCodeDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_KeyCodeDelegate));
        LuaInterface.DelegateTraits<UIEventListener.RBoolDelegate>.Init(new DelegateFactory.DelegateCreate(factory.UIEventListener_RBoolDelegate));
        LuaInterface.DelegateTraits<UIInput.OnValidate>.Init(new DelegateFactory.DelegateCreate(factory.UIInput_OnValidate));
        LuaInterface.DelegateTraits<EventDelegate.Callback>.Init(new DelegateFactory.DelegateCreate(factory.EventDelegate_Callback));
        LuaInterface.DelegateTraits<UIWrapContent.OnInitializeItem>.Init(new DelegateFactory.DelegateCreate(factory.UIWrapContent_OnInitializeItem));
        LuaInterface.DelegateTraits<SpringPosition.OnFinished>.Init(new DelegateFactory.DelegateCreate(factory.SpringPosition_OnFinished));
        LuaInterface.DelegateTraits<SpringPanel.OnFinished>.Init(new DelegateFactory.DelegateCreate(factory.SpringPanel_OnFinished));
        LuaInterface.DelegateTraits<System.Predicate<EventDelegate>>.Init(new DelegateFactory.DelegateCreate(factory.System_Predicate_EventDelegate));
        LuaInterface.DelegateTraits<System.Action<EventDelegate>>.Init(new DelegateFactory.DelegateCreate(factory.System_Action_EventDelegate));
        LuaInterface.DelegateTraits<System.Comparison<EventDelegate>>.Init(new DelegateFactory.DelegateCreate(factory.System_Comparison_EventDelegate));
        // The CAction and RAction closings follow in the same order as their dict entries. Every
        // distinct argument list gets its own Init call.
        LuaInterface.DelegateTraits<CAction<UIDragDropItemEx,UIDragDropItemEx>>.Init(new DelegateFactory.DelegateCreate(factory.CAction_UIDragDropItemEx_UIDragDropItemEx));
        LuaInterface.DelegateTraits<CAction<UIDragDropItemEx,UnityEngine.GameObject>>.Init(new DelegateFactory.DelegateCreate(factory.CAction_UIDragDropItemEx_UnityEngine_GameObject));
        LuaInterface.DelegateTraits<CAction<UIDragDropItemEx>>.Init(new DelegateFactory.DelegateCreate(factory.CAction_UIDragDropItemEx));
        LuaInterface.DelegateTraits<CAction<UnityEngine.GameObject>>.Init(new DelegateFactory.DelegateCreate(factory.CAction_UnityEngine_GameObject));
        LuaInterface.DelegateTraits<CAction<System.String>>.Init(new DelegateFactory.DelegateCreate(factory.CAction_string));
        LuaInterface.DelegateTraits<CAction<Boolean>>.Init(new DelegateFactory.DelegateCreate(factory.CAction_bool));
        LuaInterface.DelegateTraits<CAction<System.Byte,System.String>>.Init(new DelegateFactory.DelegateCreate(factory.CAction_byte_string));
        LuaInterface.DelegateTraits<CAction<IEventArgs>>.Init(new DelegateFactory.DelegateCreate(factory.CAction_IEventArgs));
        LuaInterface.DelegateTraits<CAction<Boolean,Single,Single>>.Init(new DelegateFactory.DelegateCreate(factory.CAction_bool_float_float));
        // DelegateTraits<CAction> closes the trait over the non-generic CAction. It is separate
        // from every DelegateTraits<CAction<...>> above.
        LuaInterface.DelegateTraits<CAction>.Init(new DelegateFactory.DelegateCreate(factory.CAction));
        LuaInterface.DelegateTraits<System.Func<System.String,UIAtlas>>.Init(new DelegateFactory.DelegateCreate(factory.System_Func_string_UIAtlas));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.Object>>.Init(new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_Object));
        LuaInterface.DelegateTraits<RAction<UnityEngine.GameObject,System.Int32,System.Int32,System.Boolean>>.Init(new DelegateFactory.DelegateCreate(factory.RAction_UnityEngine_GameObject_int_int_bool));
        LuaInterface.DelegateTraits<System.Func<System.Int32,System.Boolean,System.Int32>>.Init(new DelegateFactory.DelegateCreate(factory.System_Func_int_bool_int));
        LuaInterface.DelegateTraits<RAction<System.String,UnityEngine.AudioClip>>.Init(new DelegateFactory.DelegateCreate(factory.RAction_string_UnityEngine_AudioClip));
        // This final Init matches the final Add into dict. Together the two groups give
        // CAction<UnityEngine.AudioClip> both a Type-keyed creator and a per-type one.
        LuaInterface.DelegateTraits<CAction<UnityEngine.AudioClip>>.Init(new DelegateFactory.DelegateCreate(factory.CAction_UnityEngine_AudioClip));


        // TypeTraits<T>.Init takes the Check_ member of the same suffix as a method group; the
        // compiler converts it to whatever delegate type Init declares. Unlike the two groups
        // above, there is no explicit DelegateCreate wrapping here.
        LuaInterface.TypeTraits<System.Action>.Init(factory.Check_System_Action);
        LuaInterface.TypeTraits<UnityEngine.Events.UnityAction>.Init(factory.Check_UnityEngine_Events_UnityAction);
        LuaInterface.TypeTraits<System.Predicate<Int32>>.Init(factory.Check_System_Predicate_int);
        LuaInterface.TypeTraits<System.Action<Int32>>.Init(factory.Check_System_Action_int);
        LuaInterface.TypeTraits<System.Comparison<Int32>>.Init(factory.Check_System_Comparison_int);
        LuaInterface.TypeTraits<System.Func<Int32, Int32>>.Init(factory.Check_System_Func_int_int);
        // The Check_ prefix plus the delegate's underscore name keeps each checker aligned with
        // its creator and pusher. For example, Check_UICenterOnChild_OnCenterCallback pairs with
        // UICenterOnChild_OnCenterCallback and Push_UICenterOnChild_OnCenterCallback.
        LuaInterface.TypeTraits<UICenterOnChild.OnCenterCallback>.Init(factory.Check_UICenterOnChild_OnCenterCallback);
        LuaInterface.TypeTraits<UnityEngine.Camera.CameraCallback>.Init(factory.Check_UnityEngine_Camera_CameraCallback);
        LuaInterface.TypeTraits<UnityEngine.Application.LowMemoryCallback>.Init(factory.Check_UnityEngine_Application_LowMemoryCallback);
        LuaInterface.TypeTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Init(factory.Check_UnityEngine_Application_AdvertisingIdentifierCallback);
        LuaInterface.TypeTraits<UnityEngine.Application.LogCallback>.Init(factory.Check_UnityEngine_Application_LogCallback);
        LuaInterface.TypeTraits<UnityEngine.AudioClip.PCMReaderCallback>.Init(factory.Check_UnityEngine_AudioClip_PCMReaderCallback);
        LuaInterface.TypeTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Init(factory.Check_UnityEngine_AudioClip_PCMSetPositionCallback);
        LuaInterface.TypeTraits<UICamera.GetKeyStateFunc>.Init(factory.Check_UICamera_GetKeyStateFunc);
        LuaInterface.TypeTraits<UICamera.GetAxisFunc>.Init(factory.Check_UICamera_GetAxisFunc);
        LuaInterface.TypeTraits<UICamera.GetAnyKeyFunc>.Init(factory.Check_UICamera_GetAnyKeyFunc);
        LuaInterface.TypeTraits<UICamera.GetMouseDelegate>.Init(factory.Check_UICamera_GetMouseDelegate);
        LuaInterface.TypeTraits<UICamera.GetTouchDelegate>.Init(factory.Check_UICamera_GetTouchDelegate);
        LuaInterface.TypeTraits<UICamera.RemoveTouchDelegate>.Init(factory.Check_UICamera_RemoveTouchDelegate);
        LuaInterface.TypeTraits<UICamera.OnScreenResize>.Init(factory.Check_UICamera_OnScreenResize);
        LuaInterface.TypeTraits<UICamera.OnCustomInput>.Init(factory.Check_UICamera_OnCustomInput);
        LuaInterface.TypeTraits<UICamera.OnSchemeChange>.Init(factory.Check_UICamera_OnSchemeChange);
        // TypeTraits<UICamera.VoidDelegate> and the later TypeTraits<UIEventListener.VoidDelegate>
        // are different closed types. Each receives its own checker despite the shared short name.
        LuaInterface.TypeTraits<UICamera.VoidDelegate>.Init(factory.Check_UICamera_VoidDelegate);
        LuaInterface.TypeTraits<UICamera.BoolDelegate>.Init(factory.Check_UICamera_BoolDelegate);
        LuaInterface.TypeTraits<UICamera.FloatDelegate>.Init(factory.Check_UICamera_FloatDelegate);
        LuaInterface.TypeTraits<UICamera.VectorDelegate>.Init(factory.Check_UICamera_VectorDelegate);
        LuaInterface.TypeTraits<UICamera.ObjectDelegate>.Init(factory.Check_UICamera_ObjectDelegate);
        LuaInterface.TypeTraits<UICamera.KeyCodeDelegate>.Init(factory.Check_UICamera_KeyCodeDelegate);
        LuaInterface.TypeTraits<UICamera.MoveDelegate>.Init(factory.Check_UICamera_MoveDelegate);
        LuaInterface.TypeTraits<UICamera.GetTouchCountCallback>.Init(factory.Check_UICamera_GetTouchCountCallback);
        LuaInterface.TypeTraits<UICamera.GetTouchCallback>.Init(factory.Check_UICamera_GetTouchCallback);
        LuaInterface.TypeTraits<UILabel.ModifierFunc>.Init(factory.Check_UILabel_ModifierFunc);
        LuaInterface.TypeTraits<UIWidget.OnDimensionsChanged>.Init(factory.Check_UIWidget_OnDimensionsChanged);
        LuaInterface.TypeTraits<UIWidget.OnPostFillCallback>.Init(factory.Check_UIWidget_OnPostFillCallback);
        LuaInterface.TypeTraits<UIDrawCall.OnRenderCallback>.Init(factory.Check_UIDrawCall_OnRenderCallback);
        LuaInterface.TypeTraits<UIWidget.HitCheck>.Init(factory.Check_UIWidget_HitCheck);
        LuaInterface.TypeTraits<NGUIText.OnGetBMSymbolCallBack>.Init(factory.Check_NGUIText_OnGetBMSymbolCallBack);
        LuaInterface.TypeTraits<NGUIText.OnExcuteBMSymbolCallBack>.Init(factory.Check_NGUIText_OnExcuteBMSymbolCallBack);
        LuaInterface.TypeTraits<UIPanel.OnGeometryUpdated>.Init(factory.Check_UIPanel_OnGeometryUpdated);
        LuaInterface.TypeTraits<UIPanel.OnClippingMoved>.Init(factory.Check_UIPanel_OnClippingMoved);
        LuaInterface.TypeTraits<UIPanel.OnCreateMaterial>.Init(factory.Check_UIPanel_OnCreateMaterial);
        LuaInterface.TypeTraits<UIDrawCall.OnCreateDrawCall>.Init(factory.Check_UIDrawCall_OnCreateDrawCall);
        LuaInterface.TypeTraits<UIScrollView.OnDragNotification>.Init(factory.Check_UIScrollView_OnDragNotification);
        LuaInterface.TypeTraits<UIProgressBar.OnDragFinished>.Init(factory.Check_UIProgressBar_OnDragFinished);
        LuaInterface.TypeTraits<UIGrid.OnReposition>.Init(factory.Check_UIGrid_OnReposition);
        LuaInterface.TypeTraits<System.Comparison<UnityEngine.Transform>>.Init(factory.Check_System_Comparison_UnityEngine_Transform);
        LuaInterface.TypeTraits<UITable.OnReposition>.Init(factory.Check_UITable_OnReposition);
        LuaInterface.TypeTraits<UIToggle.Validate>.Init(factory.Check_UIToggle_Validate);
        LuaInterface.TypeTraits<UIEventListener.VoidDelegate>.Init(factory.Check_UIEventListener_VoidDelegate);
        LuaInterface.TypeTraits<UIEventListener.BoolDelegate>.Init(factory.Check_UIEventListener_BoolDelegate);
        LuaInterface.TypeTraits<UIEventListener.FloatDelegate>.Init(factory.Check_UIEventListener_FloatDelegate);
        LuaInterface.TypeTraits<UIEventListener.VectorDelegate>.Init(factory.Check_UIEventListener_VectorDelegate);
        LuaInterface.TypeTraits<UIEventListener.ObjectDelegate>.Init(factory.Check_UIEventListener_ObjectDelegate);
        LuaInterface.TypeTraits<UIEventListener.KeyCodeDelegate>.Init(factory.Check_UIEventListener_KeyCodeDelegate);
        LuaInterface.TypeTraits<UIEventListener.RBoolDelegate>.Init(factory.Check_UIEventListener_RBoolDelegate);
        LuaInterface.TypeTraits<UIInput.OnValidate>.Init(factory.Check_UIInput_OnValidate);
        LuaInterface.TypeTraits<EventDelegate.Callback>.Init(factory.Check_EventDelegate_Callback);
        LuaInterface.TypeTraits<UIWrapContent.OnInitializeItem>.Init(factory.Check_UIWrapContent_OnInitializeItem);
        LuaInterface.TypeTraits<SpringPosition.OnFinished>.Init(factory.Check_SpringPosition_OnFinished);
        LuaInterface.TypeTraits<SpringPanel.OnFinished>.Init(factory.Check_SpringPanel_OnFinished);
        LuaInterface.TypeTraits<System.Predicate<EventDelegate>>.Init(factory.Check_System_Predicate_EventDelegate);
        LuaInterface.TypeTraits<System.Action<EventDelegate>>.Init(factory.Check_System_Action_EventDelegate);
        LuaInterface.TypeTraits<System.Comparison<EventDelegate>>.Init(factory.Check_System_Comparison_EventDelegate);
        // The two-argument CAction closings get distinct checkers, just as they get distinct
        // creators. A checker for one closing is not registered for another.
        LuaInterface.TypeTraits<CAction<UIDragDropItemEx,UIDragDropItemEx>>.Init(factory.Check_CAction_UIDragDropItemEx_UIDragDropItemEx);
        LuaInterface.TypeTraits<CAction<UIDragDropItemEx,UnityEngine.GameObject>>.Init(factory.Check_CAction_UIDragDropItemEx_UnityEngine_GameObject);
        LuaInterface.TypeTraits<CAction<UIDragDropItemEx>>.Init(factory.Check_CAction_UIDragDropItemEx);
        LuaInterface.TypeTraits<CAction<UnityEngine.GameObject>>.Init(factory.Check_CAction_UnityEngine_GameObject);
        LuaInterface.TypeTraits<CAction<System.String>>.Init(factory.Check_CAction_string);
        LuaInterface.TypeTraits<CAction<Boolean>>.Init(factory.Check_CAction_bool);
        LuaInterface.TypeTraits<CAction<System.Byte,System.String>>.Init(factory.Check_CAction_byte_string);
        LuaInterface.TypeTraits<CAction<IEventArgs>>.Init(factory.Check_CAction_IEventArgs);
        LuaInterface.TypeTraits<CAction<Boolean,Single,Single>>.Init(factory.Check_CAction_bool_float_float);
        // The non-generic CAction has its own checker, Check_CAction. It is not covered by any of
        // the generic CAction closings registered around it.
        LuaInterface.TypeTraits<CAction>.Init(factory.Check_CAction);
        LuaInterface.TypeTraits<System.Func<System.String,UIAtlas>>.Init(factory.Check_System_Func_string_UIAtlas);
        LuaInterface.TypeTraits<System.Action<UnityEngine.Object>>.Init(factory.Check_System_Action_UnityEngine_Object);
        LuaInterface.TypeTraits<RAction<UnityEngine.GameObject,System.Int32,System.Int32,System.Boolean>>.Init(factory.Check_RAction_UnityEngine_GameObject_int_int_bool);
        LuaInterface.TypeTraits<System.Func<System.Int32,System.Boolean,System.Int32>>.Init(factory.Check_System_Func_int_bool_int);
        LuaInterface.TypeTraits<RAction<System.String,UnityEngine.AudioClip>>.Init(factory.Check_RAction_string_UnityEngine_AudioClip);
        // This is the last TypeTraits call and mirrors the last entries of the two creator groups.
        // The next line begins the push group.
        LuaInterface.TypeTraits<CAction<UnityEngine.AudioClip>>.Init(factory.Check_CAction_UnityEngine_AudioClip);
        // Push is assigned with plain =, not +=, so no combination with an earlier value is
        // requested. Each Register call sets every slot again to the Push_ member of the matching
        // suffix.
        LuaInterface.StackTraits<System.Action>.Push = factory.Push_System_Action;
        LuaInterface.StackTraits<UnityEngine.Events.UnityAction>.Push = factory.Push_UnityEngine_Events_UnityAction;
        LuaInterface.StackTraits<System.Predicate<Int32>>.Push = factory.Push_System_Predicate_int;
        LuaInterface.StackTraits<System.Action<Int32>>.Push = factory.Push_System_Action_int;
        LuaInterface.StackTraits<System.Comparison<Int32>>.Push = factory.Push_System_Comparison_int;
        LuaInterface.StackTraits<System.Func<Int32, Int32>>.Push = factory.Push_System_Func_int_int;
        // Like the checkers, each Push_ member is given as a method group and converted to the
        // slot's delegate type. Its suffix must match the type argument of StackTraits on the same
        // line.
        LuaInterface.StackTraits<UICenterOnChild.OnCenterCallback>.Push = factory.Push_UICenterOnChild_OnCenterCallback;
        LuaInterface.StackTraits<UnityEngine.Camera.CameraCallback>.Push = factory.Push_UnityEngine_Camera_CameraCallback;
        LuaInterface.StackTraits<UnityEngine.Application.LowMemoryCallback>.Push = factory.Push_UnityEngine_Application_LowMemoryCallback;
        LuaInterface.StackTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Push = factory.Push_UnityEngine_Application_AdvertisingIdentifierCallback;
        LuaInterface.StackTraits<UnityEngine.Application.LogCallback>.Push = factory.Push_UnityEngine_Application_LogCallback;
        LuaInterface.StackTraits<UnityEngine.AudioClip.PCMReaderCallback>.Push = factory.Push_UnityEngine_AudioClip_PCMReaderCallback;
        LuaInterface.StackTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Push = factory.Push_UnityEngine_AudioClip_PCMSetPositionCallback;
        LuaInterface.StackTraits<UICamera.GetKeyStateFunc>.Push = factory.Push_UICamera_GetKeyStateFunc;
        LuaInterface.StackTraits<UICamera.GetAxisFunc>.Push = factory.Push_UICamera_GetAxisFunc;
        LuaInterface.StackTraits<UICamera.GetAnyKeyFunc>.Push = factory.Push_UICamera_GetAnyKeyFunc;
        LuaInterface.StackTraits<UICamera.GetMouseDelegate>.Push = factory.Push_UICamera_GetMouseDelegate;
        LuaInterface.StackTraits<UICamera.GetTouchDelegate>.Push = factory.Push_UICamera_GetTouchDelegate;
        LuaInterface.StackTraits<UICamera.RemoveTouchDelegate>.Push = factory.Push_UICamera_RemoveTouchDelegate;
        LuaInterface.StackTraits<UICamera.OnScreenResize>.Push = factory.Push_UICamera_OnScreenResize;
        LuaInterface.StackTraits<UICamera.OnCustomInput>.Push = factory.Push_UICamera_OnCustomInput;
        LuaInterface.StackTraits<UICamera.OnSchemeChange>.Push = factory.Push_UICamera_OnSchemeChange;
        // StackTraits<UICamera.VoidDelegate> and StackTraits<UIEventListener.VoidDelegate> further
        // down are separate static slots, each assigned its own pusher.
        LuaInterface.StackTraits<UICamera.VoidDelegate>.Push = factory.Push_UICamera_VoidDelegate;
        LuaInterface.StackTraits<UICamera.BoolDelegate>.Push = factory.Push_UICamera_BoolDelegate;
        LuaInterface.StackTraits<UICamera.FloatDelegate>.Push = factory.Push_UICamera_FloatDelegate;
        LuaInterface.StackTraits<UICamera.VectorDelegate>.Push = factory.Push_UICamera_VectorDelegate;
        LuaInterface.StackTraits<UICamera.ObjectDelegate>.Push = factory.Push_UICamera_ObjectDelegate;
        LuaInterface.StackTraits<UICamera.KeyCodeDelegate>.Push = factory.Push_UICamera_KeyCodeDelegate;
        LuaInterface.StackTraits<UICamera.MoveDelegate>.Push = factory.Push_UICamera_MoveDelegate;
        LuaInterface.StackTraits<UICamera.GetTouchCountCallback>.Push = factory.Push_UICamera_GetTouchCountCallback;
        LuaInterface.StackTraits<UICamera.GetTouchCallback>.Push = factory.Push_UICamera_GetTouchCallback;
        LuaInterface.StackTraits<UILabel.ModifierFunc>.Push = factory.Push_UILabel_ModifierFunc;
        LuaInterface.StackTraits<UIWidget.OnDimensionsChanged>.Push = factory.Push_UIWidget_OnDimensionsChanged;
        LuaInterface.StackTraits<UIWidget.OnPostFillCallback>.Push = factory.Push_UIWidget_OnPostFillCallback;
        LuaInterface.StackTraits<UIDrawCall.OnRenderCallback>.Push = factory.Push_UIDrawCall_OnRenderCallback;
        LuaInterface.StackTraits<UIWidget.HitCheck>.Push = factory.Push_UIWidget_HitCheck;
        LuaInterface.StackTraits<NGUIText.OnGetBMSymbolCallBack>.Push = factory.Push_NGUIText_OnGetBMSymbolCallBack;
        LuaInterface.StackTraits<NGUIText.OnExcuteBMSymbolCallBack>.Push = factory.Push_NGUIText_OnExcuteBMSymbolCallBack;
        LuaInterface.StackTraits<UIPanel.OnGeometryUpdated>.Push = factory.Push_UIPanel_OnGeometryUpdated;
        LuaInterface.StackTraits<UIPanel.OnClippingMoved>.Push = factory.Push_UIPanel_OnClippingMoved;
        LuaInterface.StackTraits<UIPanel.OnCreateMaterial>.Push = factory.Push_UIPanel_OnCreateMaterial;
        LuaInterface.StackTraits<UIDrawCall.OnCreateDrawCall>.Push = factory.Push_UIDrawCall_OnCreateDrawCall;
        LuaInterface.StackTraits<UIScrollView.OnDragNotification>.Push = factory.Push_UIScrollView_OnDragNotification;
        LuaInterface.StackTraits<UIProgressBar.OnDragFinished>.Push = factory.Push_UIProgressBar_OnDragFinished;
        LuaInterface.StackTraits<UIGrid.OnReposition>.Push = factory.Push_UIGrid_OnReposition;
        LuaInterface.StackTraits<System.Comparison<UnityEngine.Transform>>.Push = factory.Push_System_Comparison_UnityEngine_Transform;
        LuaInterface.StackTraits<UITable.OnReposition>.Push = factory.Push_UITable_OnReposition;
        LuaInterface.StackTraits<UIToggle.Validate>.Push = factory.Push_UIToggle_Validate;
        // The UIEventListener pushers follow in the same order as the other groups. This keeps
        // each delegate type's four registrations in parallel positions.
        LuaInterface.StackTraits<UIEventListener.VoidDelegate>.Push = factory.Push_UIEventListener_VoidDelegate;
        LuaInterface.StackTraits<UIEventListener.BoolDelegate>.Push = factory.Push_UIEventListener_BoolDelegate;
        LuaInterface.StackTraits<UIEventListener.FloatDelegate>.Push = factory.Push_UIEventListener_FloatDelegate;
        LuaInterface.StackTraits<UIEventListener.VectorDelegate>.Push = factory.Push_UIEventListener_VectorDelegate;
        LuaInterface.StackTraits<UIEventListener.ObjectDelegate>.Push = factory.Push_UIEventListener_ObjectDelegate;
        LuaInterface.StackTraits<UIEventListener.KeyCodeDelegate>.Push = factory.Push_UIEventListener_KeyCodeDelegate;
        LuaInterface.StackTraits<UIEventListener.RBoolDelegate>.Push = factory.Push_UIEventListener_RBoolDelegate;
        LuaInterface.StackTraits<UIInput.OnValidate>.Push = factory.Push_UIInput_OnValidate;
        LuaInterface.StackTraits<EventDelegate.Callback>.Push = factory.Push_EventDelegate_Callback;
        LuaInterface.StackTraits<UIWrapContent.OnInitializeItem>.Push = factory.Push_UIWrapContent_OnInitializeItem;
        LuaInterface.StackTraits<SpringPosition.OnFinished>.Push = factory.Push_SpringPosition_OnFinished;
        LuaInterface.StackTraits<SpringPanel.OnFinished>.Push = factory.Push_SpringPanel_OnFinished;
        LuaInterface.StackTraits<System.Predicate<EventDelegate>>.Push = factory.Push_System_Predicate_EventDelegate;
        LuaInterface.StackTraits<System.Action<EventDelegate>>.Push = factory.Push_System_Action_EventDelegate;
        LuaInterface.StackTraits<System.Comparison<EventDelegate>>.Push = factory.Push_System_Comparison_EventDelegate;
        // The CAction and RAction pushers follow the same closing-by-closing split as their
        // creators and checkers, one assignment per distinct argument list.
        LuaInterface.StackTraits<CAction<UIDragDropItemEx,UIDragDropItemEx>>.Push = factory.Push_CAction_UIDragDropItemEx_UIDragDropItemEx;
        LuaInterface.StackTraits<CAction<UIDragDropItemEx,UnityEngine.GameObject>>.Push = factory.Push_CAction_UIDragDropItemEx_UnityEngine_GameObject;
        LuaInterface.StackTraits<CAction<UIDragDropItemEx>>.Push = factory.Push_CAction_UIDragDropItemEx;
        LuaInterface.StackTraits<CAction<UnityEngine.GameObject>>.Push = factory.Push_CAction_UnityEngine_GameObject;
        LuaInterface.StackTraits<CAction<System.String>>.Push = factory.Push_CAction_string;
        LuaInterface.StackTraits<CAction<Boolean>>.Push = factory.Push_CAction_bool;
        LuaInterface.StackTraits<CAction<System.Byte,System.String>>.Push = factory.Push_CAction_byte_string;
        LuaInterface.StackTraits<CAction<IEventArgs>>.Push = factory.Push_CAction_IEventArgs;
        LuaInterface.StackTraits<CAction<Boolean,Single,Single>>.Push = factory.Push_CAction_bool_float_float;
        // StackTraits<CAction> is the non-generic slot and is set to Push_CAction. None of the
        // generic CAction slots is affected by this line.
        LuaInterface.StackTraits<CAction>.Push = factory.Push_CAction;
        LuaInterface.StackTraits<System.Func<System.String,UIAtlas>>.Push = factory.Push_System_Func_string_UIAtlas;
        LuaInterface.StackTraits<System.Action<UnityEngine.Object>>.Push = factory.Push_System_Action_UnityEngine_Object;
        LuaInterface.StackTraits<RAction<UnityEngine.GameObject,System.Int32,System.Int32,System.Boolean>>.Push = factory.Push_RAction_UnityEngine_GameObject_int_int_bool;
        LuaInterface.StackTraits<System.Func<System.Int32,System.Boolean,System.Int32>>.Push = factory.Push_System_Func_int_bool_int;
        LuaInterface.StackTraits<RAction<System.String,UnityEngine.AudioClip>>.Push = factory.Push_RAction_string_UnityEngine_AudioClip;
        // Final assignment of Register; after it, CAction<UnityEngine.AudioClip> has an entry in
        // dict, a creator in DelegateTraits, a checker in TypeTraits and a pusher in StackTraits,
        // as every type listed above does.
        LuaInterface.StackTraits<CAction<UnityEngine.AudioClip>>.Push = factory.Push_CAction_UnityEngine_AudioClip;
    }
}
