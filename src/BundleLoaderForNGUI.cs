/*
 * Starts a coroutine that reads a file through a file URL, then adds an NGUI sprite widget to this
 * object and gives it a sprite name. It logs the parent's UIAtlas and writes a line to the log
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BundleLoaderForNGUI : MonoBehaviour
{
	public string material;

	// Use this for initialization
	void Start()
	{
		Debug.Log("BundleLoaderForNGUI !!!!!!!!!!!!!");
		StartCoroutine(LoadBundle());
	}

	void Update()
	{
		Debug.Log("AAAA");
	}

	IEnumerator LoadBundle()
	{
		WWW asset = new WWW("file://" + material);

		yield return asset;

		Debug.Log("transform.parent.GetComponent<UIAtlas>() = " + transform.parent.GetComponent<UIAtlas>());
		UISprite sprite = NGUITools.AddWidget<UISprite>(this.gameObject);

		sprite.atlas = null;

		sprite.spriteName = "in_golfball_bu_no";
	}
	void Awake()
	{
		// This needs a parent transform with a UIAtlas component; otherwise it throws before the
		// coroutine is started here.
		transform.parent.GetComponent<UIAtlas>().enabled = false;
		Debug.Log("BundleLoaderForNGUI !!!!!!!!!!!!!");
		StartCoroutine(LoadBundle());
	}
}
