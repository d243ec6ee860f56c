// Stands in for NGUI (TypewriterEffect): types its label's text out, charsPerSecond characters a second (NGUI's
// [..] codes appear at once), pausing longer after periods and new lines; then runs onFinished with
// TypewriterEffect.current set. Finish() shows the whole text at once; ResetToBeginning() types it again.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public static TypewriterEffect current;

	public int charsPerSecond = 20;
	public float delayOnPeriod;
	public float delayOnNewLine;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	int mCurrentOffset;
	float mNextChar;
	bool mReset = true;
	bool mActive;

	/// <summary>Whether it is still typing.</summary>
	public bool isActive { get { return mActive; } }

	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
		mNextChar = 0f;
		mCurrentOffset = 0;
		Update();
	}

	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		if (!mReset)
		{
			mCurrentOffset = mFullText.Length;
			mLabel.text = mFullText;
		}
		current = this;
		EventDelegate.Execute(onFinished);
		current = null;
	}

	void OnEnable()
	{
		mReset = true;
		mActive = true;
	}

	void OnDisable() { Finish(); }

	void Update()
	{
		if (!mActive) return;
		if (mReset)
		{
			mCurrentOffset = 0;
			mReset = false;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel.text;
		}
		if (string.IsNullOrEmpty(mFullText)) return;
		while (mCurrentOffset < mFullText.Length && mNextChar <= RealTime.time)
		{
			int lastOffset = mCurrentOffset;
			charsPerSecond = Mathf.Max(1, charsPerSecond);
			if (mLabel.supportEncoding) while (NGUIText.ParseSymbol(mFullText, ref mCurrentOffset)) { }
			++mCurrentOffset;
			if (mCurrentOffset > mFullText.Length) break;
			float delay = 1f / charsPerSecond;
			char c = lastOffset < mFullText.Length ? mFullText[lastOffset] : '\n';
			if (c == '\n') delay += delayOnNewLine;
			else if (lastOffset + 1 == mFullText.Length || mFullText[lastOffset + 1] <= ' ')
			{
				if (c == '.')
				{
					if (lastOffset + 2 < mFullText.Length && mFullText[lastOffset + 1] == '.' && mFullText[lastOffset + 2] == '.') delay += delayOnPeriod * 3f;
					else delay += delayOnPeriod;
				}
				else if (c == '!' || c == '?') delay += delayOnPeriod;
			}
			if (mNextChar == 0f) mNextChar = RealTime.time + delay;
			else mNextChar += delay;
			mLabel.text = mFullText.Substring(0, mCurrentOffset);
		}
		if (mCurrentOffset >= mFullText.Length)
		{
			mLabel.text = mFullText;
			current = this;
			EventDelegate.Execute(onFinished);
			current = null;
			mActive = false;
		}
	}
}
