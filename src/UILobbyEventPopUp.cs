/*
 * Shows event popups one at a time, each an image loaded from a URL with an optional shortcut area
 * and an optional toggle. SetTexture builds the list and shows the entry at index. OnClose, which
 * the back key also reaches, moves to the next entry; after the last one it destroys the loaded
 * texture and removes the view. ApplyPopUp sets the visibility of the toggle and shortcut area and
 * starts LoadTexture, which shows the loading object during the download. OnClose is ignored while
 * that object is showing. Start sets the size given to each loaded texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public sealed class UILobbyEventPopUp : ViewController
{
    public class PopUpData
    {
        // Texture2D 기반 url
        public string ImageUrl;

        // NaverUrl 기반 articleId
        public int ArticleId;

        // Link 기반 url
        public string Link;

        // Toggle on/off
        public int Toggle;

        /// <summary>
        /// True when ArticleId is nonzero or Link is not empty; for example (0, "") gives false and
        /// (5, "") gives true.
        /// </summary>
        public bool IsShortCut => this.ArticleId != 0 || string.IsNullOrEmpty(this.Link) == false;
        /// <summary>
        /// Only the value 1 counts; any other value hides the toggle.
        /// </summary>
        public bool IsToggle => this.Toggle == 1;
    }

    [SerializeField] private UITexture texture;
    [SerializeField] private GameObject loading;
    [SerializeField] private GameObject shortCutObject;
    [SerializeField] private UIToggle toggle;

    /// <summary>
    /// Set in Start to 1266 by 630 and applied to each texture once it loads.
    /// </summary>
    int defaultWidth;
    int defaultHeight;

    /// <summary>
    /// Position in popups; it starts at 0 and only increases, through OnClose.
    /// </summary>
    int index = 0;
    List<PopUpData> popups;
    PopUpData popUpData;

    void Start()
    {
        this.AllowBackKey = false;

        this.defaultWidth = 1266;
        this.defaultHeight = 630;
    }

    private void OnToggleChange()
    {
        // Ignores change events raised by any toggle other than this one.
        if (UIToggle.current != this.toggle)
        {
            return;
        }

        if (this.popUpData == null)
        {
            return;
        }

        SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format("Checked : {0}", this.toggle.value));
    }

    public void OnClose()
    {
        // Close requests are ignored while an image is still loading.
        if (this.loading.activeSelf)
        {
            return;
        }

        // Pre-increment: with 11 entries, closing at index 10 makes index 11, which is at least
        // 11, so the view is removed.
        if (++this.index >= this.popups.Count)
        {
            if (this.texture.mainTexture != null)
            {
                // The shown texture came from the download, so it is destroyed here before the
                // view goes away.
                Object.Destroy(this.texture.mainTexture);
                this.texture.mainTexture = null;
            }

            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
            return;
        }

        this.popUpData = this.popups[this.index];
        this.ApplyPopUp();
    }

    public void OnShortCut()
    {
        // A nonzero ArticleId takes precedence over Link.
        if (this.popUpData.ArticleId != 0)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format("Naver : {0}", this.popUpData.ArticleId));
            return;
        }

        SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format("Link : {0}", this.popUpData.Link));
    }

    public void OnClick()
    {
        // Taps reach OnShortCut only when the current popup has a shortcut.
        var isShortCut = this.popUpData != null && this.popUpData.IsShortCut;
        if (isShortCut == false)
        {
            return;
        }

        OnShortCut();
    }

    PopUpData CreatePopUp(string imageUrl, string link, int articleId, int toggle)
    {
        return new PopUpData()
        {
            ImageUrl = imageUrl,
            Link = link,
            ArticleId = articleId,
            Toggle = toggle,
        };
    }

    public void SetTexture()
    {
        this.popups = new List<PopUpData>()
        {
            CreatePopUp("http://localhost:8888/1.png", string.Empty, 0, 0),
            CreatePopUp("http://localhost:8888/2.png", string.Empty, 1, 0),
            CreatePopUp("http://localhost:8888/3.png", string.Empty, 0, 1),
            CreatePopUp("http://localhost:8888/4.png", string.Empty, 0, 0),
            CreatePopUp("http://localhost:8888/5.png", string.Empty, 5, 1),
            CreatePopUp("http://localhost:8888/6.png", "http://daum.net", 0, 0),
            CreatePopUp("http://localhost:8888/7.png", string.Empty, 0, 0),
            CreatePopUp("http://localhost:8888/8.png", string.Empty, 8, 1),
            CreatePopUp("http://localhost:8888/9.png", "http://naver.com", 0, 0),
            CreatePopUp("http://localhost:8888/10.png", string.Empty, 0, 1),
            CreatePopUp("http://localhost:8888/11.png", string.Empty, 0, 0),
        };

        // Shows the entry at the current index, which is 0 on a first call.
        this.popUpData = this.popups[this.index];
        this.ApplyPopUp();
    }

    void ApplyPopUp()
    {
        // A null entry goes through BackButton to OnClose, which moves past it.
        if (this.popUpData == null)
        {
            this.BackButton();
            return;
        }

        // Handlers are cleared before the value is reset and added again only afterwards, so
        // resetting the toggle does not fire OnToggleChange.
        this.toggle.onChange.Clear();
        this.toggle.value = false;

        // set toggle
        this.toggle.gameObject.SetActive(this.popUpData.IsToggle);
        this.shortCutObject.SetActive(this.popUpData.IsShortCut);

        if (this.popUpData.IsToggle)
        {
            EventDelegate.Add(this.toggle.onChange, this.OnToggleChange);
        }

        // set texture
        StartCoroutine(LoadTexture(this.popUpData.ImageUrl));
    }

    /// <summary>
    /// The back key advances or closes exactly like the close button.
    /// </summary>
    protected override void BackButton()
	{
        this.OnClose();
	}

    IEnumerator LoadTexture(string url)
    {
        loading.SetActive(true);

        UnityWebRequest request = UnityWebRequestTexture.GetTexture(url);
        yield return request.SendWebRequest();

        // On failure the error is logged and the previous texture stays; the loading object is
        // still hidden below.
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
        }
        else
        {
            Texture2D myTexture = DownloadHandlerTexture.GetContent(request);

            if (myTexture != null)
            {
                // The previous downloaded texture is destroyed before it is replaced.
                if (this.texture.mainTexture != null)
                {
                    UnityEngine.Object.Destroy(this.texture.mainTexture);
                    this.texture.mainTexture = null;
                }

                this.texture.mainTexture = myTexture;
                this.texture.width = this.defaultWidth;
                this.texture.height = this.defaultHeight;
            }
        }

        loading.SetActive(false);
    }
}
