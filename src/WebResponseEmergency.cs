/*
 * Reads two emergency payloads. WebResponseEmergency copies the optional linkUrl and imgUrl
 * strings, each left null when its key is missing. WebResponseEmergencyNotice pulls a Message
 * string from a pooling response.
 */
using LitJson;
using static dalmeTra.BlueMarbleM.Client.Global;

public class WebResponseEmergency
{
    public WebResponseEmergency () { }

    public string LinkUrl { get; private set; }

    public string ImageUrl { get; private set; }

    public static WebResponseEmergency Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseEmergency();

        if (source.Value.ContainsKey("linkUrl"))
        {
            response.LinkUrl = source.Value["linkUrl"].ToString();
        }

        if (source.Value.ContainsKey("imgUrl"))
        {
            response.ImageUrl = source.Value["imgUrl"].ToString();
        }

		return response;
    }
}

public class WebResponseEmergencyNotice
{
    public WebResponseEmergencyNotice() { }

    public static string Create(PoolingResponse response)
    {
        // Starts as an empty string, so callers get that rather than null when the pooling data
        // has no Message key.
        string MessageStr = string.Empty;

        if (response.Data.Value.ContainsKey("Message"))
        {
            MessageStr = response.Data.Value["Message"].ToString();
        }
        return MessageStr;
    }
}
