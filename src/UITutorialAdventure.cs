/*
 * Shows a fixed series of full-screen tutorial images, one per click starting in Start, each
 * loaded from the resources folder "ui/tutorial/_IMG/" by name. A click after the last image
 * removes this view from the view manager.
 */
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;

/// <summary>
/// 튜토리얼 UI
/// </summary>
public sealed class UITutorialAdventure : ViewController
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
        // With 3 names, the clicks that find index 0, 1 and 2 show images; the next one, with
        // index 3, removes the view.
        if (images.Length > index)
        {
            if (this.background.mainTexture != null)
            {
                // Only runs once a texture is on screen. The path is built from images[index]
                // before the next line advances index.
                ResourceManager.ForceUnload(string.Format("ui/tutorial/_IMG/{0}", images[index]));
            }

            this.background.mainTexture = ResourceManager.Load<Texture2D>(string.Format("ui/tutorial/_IMG/{0}", images[index++]));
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
