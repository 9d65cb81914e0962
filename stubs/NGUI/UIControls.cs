// Stand-in for NGUI's controls: UIWidgetContainer (base), UIButtonColor/UIButton (state colors and
// sprites, onClick), UIToggle (grouped on/off state with validation) and UIInput (text value
// shown in a label). They react to the event messages UICamera.Notify sends.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    protected Color mDefaultColor = Color.white;
    protected bool mInitDone;
    protected UIWidget mWidget;

    public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

    protected virtual void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        mWidget = tweenTarget.GetComponent<UIWidget>();
        if (mWidget != null) mDefaultColor = mWidget.color;
    }

    protected void ApplyColor(Color c) { if (mWidget != null) mWidget.color = c; }

    /// <summary>Switches the state; the target widget takes the state's color at once.</summary>
    public virtual void SetState(State state, bool instant)
    {
        Init();
        // Here the state's color is applied at once, whatever instant says. NGUI's UIButtonColor
        // instead tweens the color over its duration unless instant is set.
        switch (state)
        {
            case State.Hover: ApplyColor(hover); break;
            case State.Pressed: ApplyColor(pressed); break;
            case State.Disabled: ApplyColor(disabledColor); break;
            default: ApplyColor(mDefaultColor); break;
        }
    }

    protected virtual void OnHover(bool isOver) { if (isEnabled) SetState(isOver ? State.Hover : State.Normal, false); }
    protected virtual void OnPress(bool isPressed) { if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false); }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    [SerializeField] string mNormalSprite;
    bool mIsEnabled = true;
    UISprite mSprite;

    /// <summary>A disabled button shows the disabled state and ignores clicks.</summary>
    public override bool isEnabled
    {
        // Here enabled is a plain flag. NGUI's UIButton instead derives it from whether the
        // object's collider is enabled, and its setter switches that collider on or off.
        get { return enabled && mIsEnabled; }
        set
        {
            if (mIsEnabled == value) return;
            mIsEnabled = value;
            SetState(value ? State.Normal : State.Disabled, true);
        }
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        switch (state)
        {
            case State.Hover: SetSprite(string.IsNullOrEmpty(hoverSprite) ? mNormalSprite : hoverSprite); break;
            case State.Pressed: SetSprite(string.IsNullOrEmpty(pressedSprite) ? mNormalSprite : pressedSprite); break;
            case State.Disabled: SetSprite(string.IsNullOrEmpty(disabledSprite) ? mNormalSprite : disabledSprite); break;
            default: SetSprite(mNormalSprite); break;
        }
    }

    void SetSprite(string sp)
    {
        if (mSprite == null && tweenTarget != null) mSprite = tweenTarget.GetComponent<UISprite>();
        if (mSprite != null && !string.IsNullOrEmpty(sp)) mSprite.spriteName = sp;
    }

    protected override void Init()
    {
        if (mInitDone) return;
        base.Init();
        mSprite = tweenTarget.GetComponent<UISprite>();
        if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIToggle : UIWidgetContainer
{
    public delegate bool Validate(bool choice);

    public static readonly List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public UIWidget activeSprite;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public Validate validator;

    bool mIsActive = true;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    /// <summary>Sets the state (after the validator agrees), switches the rest of the group off,
    /// shows/hides the active sprite and runs onChange.</summary>
    public void Set(bool state, bool notify = true)
    {
        if (validator != null && !validator(state)) return;
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;
        if (group != 0 && state)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                UIToggle cb = list[i];
                if (cb != this && cb.group == group) cb.Set(false);
            }
        }
        mIsActive = state;
        // Here the alpha changes at once. NGUI's UIToggle fades the active sprite with a short
        // alpha tween unless the toggle is set to switch instantly.
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        if (notify && current == null)
        {
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }

    protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    protected virtual void Start()
    {
        if (mStarted) return;
        mStarted = true;
        mIsActive = startsActive;
        if (activeSprite != null) activeSprite.alpha = mIsActive ? 1f : 0f;
    }

    protected virtual void OnClick()
    {
        if (!enabled) return;
        if (!mStarted) Start();
        value = !value;
    }
}

public class UIInput : UIWidgetContainer
{
    public enum InputType { Standard, AutoCorrect, Password }

    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public static UIInput selection;

    public UILabel label;
    public InputType inputType = InputType.Standard;

    [SerializeField] string mValue = "";
    [SerializeField] string mDefaultText = "";

    void UpdateLabel()
    {
        if (label == null) return;
        if (string.IsNullOrEmpty(mValue)) label.text = mDefaultText;
        else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
    }

    protected virtual void Start() { UpdateLabel(); }
    protected virtual void OnSelect(bool isSelected) { if (isSelected) selection = this; else if (selection == this) selection = null; }
}
