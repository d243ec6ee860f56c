/*
 * Reads an application-patch response, copying the linkUrl value as a string into LinkUrl when
 * present. Without that key, LinkUrl stays null.
 */
using LitJson;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine.SceneManagement;

public class WebResponseApplicationPatch
{

    public WebResponseApplicationPatch() { }

    public string LinkUrl { get; private set; }

    public static WebResponseApplicationPatch Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseApplicationPatch();

        if (source.Value.ContainsKey("linkUrl"))
        {
            response.LinkUrl = source.Value["linkUrl"].ToString();
        }

        return response;
    }
}
