// Stands in for NGUI (UILabel, UIFont, NGUIText): the text widget holds its text, font, size, effect and
// gradient. Nothing draws and no font is loaded, so text is measured with a fixed rule: a glyph is half the
// font size wide, a wide (CJK, Hangul) glyph the whole font size, a line the font size plus spacingY high;
// NGUI's [RRGGBB], [-], [b]... codes take no room. A label that resizes itself (ResizeFreely, ResizeHeight)
// takes its size from that measure when its text changes.
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>A bitmap font (its glyphs come from an atlas that is not here); labels only hold it.</summary>
public class UIFont : MonoBehaviour { }

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	// The font is shared art, not part of the label's object: not serialized, so no placeholder is made for it.
	[System.NonSerialized] UIFont mFont;
	[SerializeField] int mFontSize = 16;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] int mOverflowWidth;
	[SerializeField] bool mApplyGradient;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField] int mSpacingX;
	[SerializeField] int mSpacingY;
	[SerializeField] bool mEncoding = true;

	public string text
	{
		get { return mText; }
		set
		{
			value = value ?? "";
			if (mText == value) return;
			mText = value;
			ProcessText();
		}
	}

	public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
	public int fontSize { get { return mFontSize; } set { value = Mathf.Clamp(value, 0, 256); if (mFontSize == value) return; mFontSize = value; ProcessText(); } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public Overflow overflowMethod { get { return mOverflow; } set { if (mOverflow == value) return; mOverflow = value; ProcessText(); } }
	public int overflowWidth { get { return mOverflowWidth; } set { if (mOverflowWidth == value) return; mOverflowWidth = value; ProcessText(); } }
	public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; } }
	public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; } }
	public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; } }
	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }

	/// <summary>Sets NGUIText's measuring state (font size, spacing, wrap width) to this label's.</summary>
	public void UpdateNGUIText()
	{
		NGUIText.fontSize = mFontSize;
		NGUIText.spacingX = mSpacingX;
		NGUIText.spacingY = mSpacingY;
		NGUIText.encoding = mEncoding;
		NGUIText.rectWidth = mOverflow == Overflow.ResizeFreely ? (mOverflowWidth > 0 ? mOverflowWidth : 1000000) : width;
	}

	// A self-sizing label takes the size of its text.
	void ProcessText()
	{
		if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
		UpdateNGUIText();
		Vector2 size = NGUIText.CalculatePrintedSize(mText);
		if (mOverflow == Overflow.ResizeFreely) width = Mathf.RoundToInt(size.x);
		height = Mathf.RoundToInt(size.y);
	}
}

/// <summary>NGUI's text measuring, with the state UILabel.UpdateNGUIText sets.</summary>
public static class NGUIText
{
	public static int fontSize = 16;
	public static int spacingX;
	public static int spacingY;
	public static float rectWidth = 1000000f;
	public static bool encoding = true;

	static readonly Regex s_Codes = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");

	/// <summary>Skips the code ([RRGGBB], [-], [b]...) that starts at index, if any; true if one was skipped.</summary>
	public static bool ParseSymbol(string text, ref int index)
	{
		Match m = s_Codes.Match(text, index);
		if (!m.Success || m.Index != index) return false;
		index += m.Length;
		return true;
	}

	static float Advance(char c) { return (c >= 0x1100 && (c <= 0x115F || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3) || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFF00 && c <= 0xFF60))) ? fontSize : fontSize * 0.5f; }

	/// <summary>The width of the widest line and the height of all lines, wrapping at rectWidth.</summary>
	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		if (encoding) text = s_Codes.Replace(text, "");
		float maxWidth = 0f, lineWidth = 0f;
		int lines = 1;
		foreach (char c in text)
		{
			if (c == '\n') { lines++; lineWidth = 0f; continue; }
			float adv = Advance(c) + (lineWidth > 0f ? spacingX : 0);
			if (lineWidth > 0f && lineWidth + adv > rectWidth) { lines++; lineWidth = Advance(c); }
			else lineWidth += adv;
			if (lineWidth > maxWidth) maxWidth = lineWidth;
		}
		return new Vector2(maxWidth, lines * fontSize + (lines - 1) * spacingY);
	}
}
