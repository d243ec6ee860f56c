/*
 * Event icon that, on its first Start only, loads the card light effect from asset bundles as a
 * child of its own transform. It then fades itself in through ObjectFader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class UI_StartEventIconModule : ObjectFader
{
	public TweenScale Tweener;
	public UISprite Desc;

	private bool IsMany;
	private bool isStart = false;

	private float m_Delay;
	private Vector3 m_Dest;

	void Start()
	{
		if (!isStart)
		{
			isStart = true;

			var name = "Fx_1_event_card_light";
			var path = UnityHelper.Utility.CombinePath("effect", name);
			UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(path, name, transform);
			
			this.FadeIn();
		}
	}

	IEnumerator ProcUpdate(float _delay, Vector3 _dest)
	{
        yield return null;
	}

	void DoAction()
	{
	}


}
