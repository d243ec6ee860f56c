/*
 * Shows a series of textures one per click, each loaded from an asset bundle at "tutorial/" plus
 * the image name, with index pointing at the next image. With three images, Start shows the first
 * and two clicks show the rest. The third click finds index 3 not below Length and calls Finished,
 * which removes the view and calls CloseCallback once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;

public sealed class UITutorialGoods : ViewController
{
    [SerializeField]
    private UIPanel panel;

    [SerializeField]
    private string[] images;

    [SerializeField]
    private UITexture background;

    int index;

    public UnityAction CloseCallback;

    void Start()
    {
        ShowImage();
    }

    void ShowImage()
    {
        if (images.Length > index)
        {
            string file = images[index];

            string filepath = "tutorial/" + file;

            if (background.mainTexture != null)
            {
                AssetBundleManagerExtensions.UnloadAssetBundle(filepath, true);
            }

            background.mainTexture = AssetBundleManagerExtensions.LoadTexture2D(filepath, file);

            index++;
        }
        else
        {
            Finished();
        }
    }

    void Finished()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);

        if (CloseCallback != null)
        {
            CloseCallback();
        }

        CloseCallback = null;
    }

    public void OnClick()
    {
        ShowImage();
    }
}
