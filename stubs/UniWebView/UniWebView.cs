// Stand-in for UniWebView (a web view plugin for Unity; src/UniWebViewHelpers.cs holds its enums).
// A desktop player has no web view: Load opens nothing and reports, on the next frame, that the page
// did not load; Show shows nothing. The cookies set through SetCookie are kept for this run and
// GetCookie reads them back.
using System;
using System.Collections.Generic;
using UnityEngine;

public struct UniWebViewMessage
{
    public string path;
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event ReceivedKeyCodeDelegate OnReceivedKeyCode;

    public string url;
    public bool toolBarShow;

    bool loadPending;

    static readonly Dictionary<string, Dictionary<string, string>> cookies = new Dictionary<string, Dictionary<string, string>>();

    public void Load()
    {
        loadPending = true;
    }

    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
    }

    public void ShowToolBar(bool animate)
    {
        toolBarShow = true;
    }

    void Update()
    {
        if (!loadPending)
            return;
        loadPending = false;
        if (OnLoadComplete != null)
            OnLoadComplete(this, false, "No web view on this player: " + url + " was not opened");
    }

    public static void SetDoneButtonText(string text)
    {
    }

    /// <summary>Sets (or, with an empty value or a past expiry, removes) the cookie "name=value; ..." for url.</summary>
    public static void SetCookie(string url, string cookie)
    {
        var parts = cookie.Split(';');
        int equals = parts[0].IndexOf('=');
        if (equals < 0)
            return;
        string name = parts[0].Substring(0, equals).Trim();
        string value = parts[0].Substring(equals + 1).Trim();
        bool expired = false;
        for (int i = 1; i < parts.Length; i++)
        {
            var attribute = parts[i].Split(new[] { '=' }, 2);
            DateTime expires;
            if (attribute.Length == 2 && attribute[0].Trim().Equals("expires", StringComparison.OrdinalIgnoreCase)
                && DateTime.TryParse(attribute[1].Trim(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out expires))
                expired = expires <= DateTime.UtcNow;
        }

        Dictionary<string, string> jar;
        if (!cookies.TryGetValue(url, out jar))
            cookies[url] = jar = new Dictionary<string, string>();
        if (expired || value.Length == 0)
            jar.Remove(name);
        else
            jar[name] = value;
    }

    /// <summary>The value of the cookie key set for url, or an empty string.</summary>
    public static string GetCookie(string url, string key)
    {
        Dictionary<string, string> jar;
        string value;
        return cookies.TryGetValue(url, out jar) && jar.TryGetValue(key, out value) ? value : string.Empty;
    }
}
