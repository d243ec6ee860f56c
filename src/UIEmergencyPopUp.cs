/*
 * Popup that shows an image fetched from a URL given in a server response, opens the response's
 * link on request, and runs a caller-given callback on exit. Set must run before the click
 * handlers, because both read the stored response and callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public sealed class UIEmergencyPopUp : ViewController
{
    [SerializeField]
    private UITexture texture;
    private WebResponseEmergency response;
    private UnityAction callback;

    public void Set(WebResponseEmergency response, UnityAction callback)
    {
        this.response = response;
        this.callback = callback;
        base.StartCoroutine(LoadTexture(response.ImageUrl));
    }

    private IEnumerator LoadTexture(string url)
    {
        // A null or empty URL leaves the texture unchanged.
        if (string.IsNullOrEmpty(url))
            yield break;

        using (var www = new WWW(url))
        {
            // Polls once per frame until the download finishes.
            while (!www.isDone)
            {
                yield return null;
            }

            if (www.error == null)
            {
                texture.mainTexture = www.texture;
            }
            else
            {
                // A failed download is only logged, and the popup stays open without an image.
                Debug.LogError(www.error);
            }

            www.Dispose();
        }
    }

    public void OnClickCafeNotice()
    {
        Application.OpenURL(response.LinkUrl);
    }

    public void OnGameExit()
    {
        if (this.callback != null)
        {
            this.callback();
        }
    }
}
