// Stands in for NGUI (UIToggle, UIInput): a toggle flips its value on "OnClick" and runs its onChange list with
// UIToggle.current set; toggles of one group (group != 0) switch each other off. An input holds its text
// (cut to characterLimit), shows it (or defaultText when empty and unselected) on its label, runs onChange when
// the text changes (Set, or Insert as typed) and onSubmit on Submit(), with UIInput.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized] bool mIsActive = true;
	[System.NonSerialized] bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	/// <summary>Whether clicks reach it: its collider, if it has one, is on.</summary>
	public bool isColliderEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled && isColliderEnabled) value = !value;
	}

	/// <summary>Sets the state; a change switches off the group's others and, with notify, runs onChange.</summary>
	public void Set(bool state, bool notify = true)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;
		if (group != 0 && state)
		{
			for (int i = 0, imax = list.Count; i < imax; )
			{
				UIToggle cb = list[i];
				if (cb != this && cb.group == group) cb.Set(false);
				if (list.Count != imax) { imax = list.Count; i = 0; }
				else ++i;
			}
		}
		mIsActive = state;
		if (notify && current == null)
		{
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public static UIInput selection;

	public UILabel label;
	public int characterLimit;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue;
	[SerializeField] protected string mDefaultText = "";
	[System.NonSerialized] UITexture mCaret;

	public string value { get { return mValue ?? ""; } set { Set(value); } }

	/// <summary>Shown on the label while the input is empty and not selected.</summary>
	public string defaultText { get { return mDefaultText; } set { mDefaultText = value ?? ""; UpdateLabel(); } }

	/// <summary>The blinking caret widget: nothing draws, so no caret is ever made.</summary>
	public UITexture caret { get { return mCaret; } }

	/// <summary>Sets the text (cut to characterLimit); with notify a change runs onChange.</summary>
	public void Set(string value, bool notify = true)
	{
		value = value ?? "";
		if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
		if (this.value == value) return;
		mValue = value;
		UpdateLabel();
		if (notify && current == null)
		{
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}

	/// <summary>Typed text (NGUI's Insert): added at the end, there being no caret here.</summary>
	public void Insert(string text)
	{
		Set(value + (text ?? ""));
	}

	/// <summary>Sends the text: runs onSubmit.</summary>
	public void Submit()
	{
		if (!NGUITools.GetActive(this) || current != null) return;
		current = this;
		EventDelegate.Execute(onSubmit);
		current = null;
	}

	public void UpdateLabel()
	{
		if (label == null) return;
		label.text = string.IsNullOrEmpty(mValue) && selection != this ? mDefaultText : value;
	}

	void Start() { UpdateLabel(); }

	void OnSelect(bool isSelected)
	{
		if (isSelected) selection = this;
		else if (selection == this) selection = null;
		UpdateLabel();
	}
}
