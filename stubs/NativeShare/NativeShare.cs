// Stand-in for Native Share (a Unity plugin that opens Android's or iOS's share sheet). A desktop
// player has no share sheet: Share shares nothing.
using UnityEngine;

public class NativeShare
{
    string title;
    string text;

    public NativeShare SetTitle(string title)
    {
        this.title = title;
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        Debug.LogWarning("NativeShare: no share sheet on this platform; \"" + title + "\" is not shared.");
    }
}
