/*
 * Shows a sequence of full-screen images and advances one image per OnClick, loading each as a
 * texture from an asset bundle path built as tutorial/<name>. Start shows the first image. After
 * the last image, or at once if images is empty, Finished removes this controller and fires
 * CloseCallback.
 */
using UnityEngine;
using UnityHelper.AssetBundles;

public sealed class UITutorialPost : ViewController
{
    [SerializeField]
    private UIPanel panel;

    [SerializeField]
    private string[] images;

    [SerializeField]
    private UITexture background;

    private int index = 0;

    public UnityEngine.Events.UnityAction CloseCallback;

    void Start()
    {
        ShowImage();
    }

    private void ShowImage()
    {
        // index points at the next image, so it is bumped after each load; with 3 images, the
        // click after the third finds index 3 and finishes.
        if (images.Length > index)
        {
            string name = images[index];
            string bundle = System.String.Format("tutorial/{0}", name);
            if (background.mainTexture != null)
            {
                bundle.UnloadAssetBundle(true);
            }

            background.mainTexture = bundle.LoadTexture2D(name);
            index += 1;
        }
        else
        {
            Finished();
        }
    }

    /// <summary>
    /// CloseCallback is cleared after it runs, so a repeated Finished cannot fire it twice.
    /// </summary>
    private void Finished()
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
