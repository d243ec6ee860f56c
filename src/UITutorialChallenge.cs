/*
 * Shows a fixed series of tutorial images, one per click starting in Start, each loaded as a
 * texture from the asset bundle "tutorial/" plus its name. A click after the last image removes
 * this view from the view manager.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 튜토리얼 UI
/// </summary>
public sealed class UITutorialChallenge : ViewController
{
    #region Serialize Variables

    [SerializeField]
    private UIPanel panel;

    #endregion Serialize Variables

    [SerializeField]
    private string[] images = null;

    [SerializeField]
    private UITexture background = null;

    private int index = 0;

    #region MonoBehaviour
    private void Start()
    {
        ShowImage();
    }
    #endregion

    #region Function

    private void ShowImage()
    {
        if (images.Length > index)
        {
            string loadImageName = images[index];
            string bundle = "tutorial/" + loadImageName;

            if (this.background.mainTexture != null)
            {
                // Runs only after the first image; the bundle named is built from images[index],
                // the entry about to be loaded.
                UnityHelper.AssetBundles.AssetBundleManagerExtensions.UnloadAssetBundle(bundle, true);
            }

            this.background.mainTexture = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadTexture2D(bundle, loadImageName);

            // Incremented after the load so index names the next image; once it equals
            // images.Length, the next click finishes.
            ++index;
        }
        else
        {
            Finished();
        }
    }

    /// <summary>
    /// 종료
    /// </summary>
    private void Finished()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
    }
    #endregion

    /// <summary>
    /// 터치 시 발생
    /// </summary>
    public void OnClick()
    {
        ShowImage();
    }
}
