// Stands in for NGUI (UIButtonColor, UIButton, UIEventTrigger): a click arrives as the "OnClick" message
// (GameObject.SendMessage, as UICamera sends it); UIButton then runs its onClick list with UIButton.current
// set, UIEventTrigger its onClick list with UIEventTrigger.current set (OnPress runs onPress or onRelease). A
// button shows its state (normal, pressed, disabled) by its sprite and color. NGUI takes a button whose
// collider is off as disabled; the scenes' colliders are not here, so an object without one counts as on.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	[System.NonSerialized] protected State mState = State.Normal;
	[System.NonSerialized] protected UIWidget mWidget;
	[System.NonSerialized] protected Color mDefaultColor;
	[System.NonSerialized] protected bool mInitDone;

	protected virtual void OnInit()
	{
		mInitDone = true;
		mWidget = GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	protected virtual void Awake() { if (!mInitDone) OnInit(); }

	/// <summary>Whether the control takes clicks: enabled, and its collider (if it has one) on.</summary>
	public virtual bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set { enabled = value; }
	}

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		if (mState == state) return;
		mState = state;
		if (mWidget == null) return;
		switch (state)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	[SerializeField] string mPressedSprite;
	[SerializeField] string mDisabledSprite;
	[System.NonSerialized] UISprite mSprite;

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
	}

	/// <summary>Taking clicks; switching it turns the collider (or else the component) on or off and shows the state.</summary>
	public override bool isEnabled
	{
		get { return base.isEnabled; }
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	/// <summary>The sprite shown in the normal state.</summary>
	public string normalSprite
	{
		get { if (!mInitDone) OnInit(); return mNormalSprite; }
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	public string pressedSprite { get { return mPressedSprite; } set { mPressedSprite = value; } }
	public string disabledSprite { get { return mDisabledSprite; } set { mDisabledSprite = value; } }

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (state == State.Pressed) SetSprite(mPressedSprite);
		else if (state == State.Disabled) SetSprite(mDisabledSprite);
		else SetSprite(mNormalSprite);
	}

	void SetSprite(string sp)
	{
		if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp) mSprite.spriteName = sp;
	}

	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Whether the trigger takes events: its collider, if it has one, is on.</summary>
	public bool isColliderEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
	}

	void Run(List<EventDelegate> list)
	{
		if (current != null || !isColliderEnabled) return;
		current = this;
		EventDelegate.Execute(list);
		current = null;
	}

	void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }
	void OnClick() { Run(onClick); }
}
