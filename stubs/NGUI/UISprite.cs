// Stands in for NGUI (UIBasicSprite, UISprite, UI2DSprite, UITexture, UIAtlas, UISpriteData): the image
// widgets. They hold what is set on them (sprite name, atlas, texture, sprite, type, flip, fill amount);
// MakePixelPerfect sizes them to the sprite or texture they show. Nothing draws.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}

/// <summary>A sprite atlas: the material (its texture) and the sprites cut from it.</summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public Material spriteMaterial { get { return material; } set { material = value; } }
	public List<UISpriteData> spriteList { get { return mSprites; } set { mSprites = value; } }
	public Texture texture { get { return material != null ? material.mainTexture : null; } }

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in mSprites)
			if (s != null && s.name == name) return s;
		return null;
	}
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected Flip mFlip = Flip.Nothing;

	public virtual Type type { get { return mType; } set { mType = value; } }
	public Flip flip { get { return mFlip; } set { mFlip = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	// Simple and Filled sprites take the size of what they show.
	protected void SizeTo(int w, int h)
	{
		base.MakePixelPerfect();
		if (w <= 0 || h <= 0 || (mType != Type.Simple && mType != Type.Filled)) return;
		width = (w & 1) == 1 ? w + 1 : w;
		height = (h & 1) == 1 ? h + 1 : h;
	}
}

public class UISprite : UIBasicSprite
{
	// The atlas is shared art, not part of the sprite's object: not serialized, so no placeholder is made for it.
	[System.NonSerialized] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	/// <summary>The atlas's data for the sprite named, or null.</summary>
	public UISpriteData GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }

	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } set { } }
	public override Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } set { } }

	public override void MakePixelPerfect()
	{
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) { base.MakePixelPerfect(); return; }
		SizeTo(sp.width + sp.paddingLeft + sp.paddingRight, sp.height + sp.paddingTop + sp.paddingBottom);
	}
}

/// <summary>Shows a Unity Sprite; nextSprite is swapped in on the next update, as NGUI does.</summary>
public class UI2DSprite : UIBasicSprite
{
	[SerializeField] Sprite mSprite;
	[SerializeField] Material mMat;
	[NonSerialized] public Sprite nextSprite;

	public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }
	public override Material material { get { return mMat; } set { mMat = value; } }
	public override Texture mainTexture { get { return mSprite != null ? mSprite.texture : mMat != null ? mMat.mainTexture : null; } set { } }

	protected virtual void Update()
	{
		if (nextSprite != null)
		{
			if (nextSprite != mSprite) sprite2D = nextSprite;
			nextSprite = null;
		}
	}

	public override void MakePixelPerfect()
	{
		if (mSprite == null) { base.MakePixelPerfect(); return; }
		Rect r = mSprite.rect;
		SizeTo(Mathf.RoundToInt(r.width), Mathf.RoundToInt(r.height));
	}
}

/// <summary>Shows a whole texture (or the uvRect part of it).</summary>
public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public override Texture mainTexture
	{
		get { return mTexture != null ? mTexture : mMat != null ? mMat.mainTexture : null; }
		set { mTexture = value; }
	}

	public override Material material { get { return mMat; } set { mMat = value; } }
	public Rect uvRect { get { return mRect; } set { mRect = value; } }

	public override void MakePixelPerfect()
	{
		Texture tex = mainTexture;
		if (tex == null) { base.MakePixelPerfect(); return; }
		SizeTo(Mathf.RoundToInt(tex.width * mRect.width), Mathf.RoundToInt(tex.height * mRect.height));
	}
}
