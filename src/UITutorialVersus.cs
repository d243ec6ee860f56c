/*
 * Shows a series of tutorial images from asset bundles, one per click, and removes itself from the
 * view controller manager after the last one.
 */
using UnityEngine;
using UnityHelper.AssetBundles;

public sealed class UITutorialVersus : ViewController 
{
	[SerializeField] private UIPanel panel;
	[SerializeField] private string[] images;
	[SerializeField] private UITexture background;

	private int index;

	private void Start()
	{
		ShowImage();
	}

	private void ShowImage()
	{
		// index counts the images already shown, so a click after the last image finishes instead
		// of loading another.
		if (images.Length > index)
		{
			string image = images[index];
			string assetBundleName = "tutorial/" + image;

            if (background.mainTexture != null)
            {
                AssetBundleManagerExtensions.UnloadAssetBundle(assetBundleName, true);
            }

			background.mainTexture = AssetBundleManagerExtensions.LoadTexture2D(assetBundleName, image);
			index++;
		}
		else
		{
			Finished();
		}
	}

	private void Finished()
	{
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
	}
	
	public void OnClick()
	{
		ShowImage();
	}
}
