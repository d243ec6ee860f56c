/*
 * Reads whether a game is in progress: isPlay is converted to int and GameMode to string, each
 * only when source reports the key. Missing keys leave 0 and null respectively.
 */
using static dalmeTra.BlueMarbleM.Client.Global;

public class WebResponseIsPlay
{
    public WebResponseIsPlay() { }

    public int IsPlay { get; private set; }

    public string GameMode { get; private set; }

    public static WebResponseIsPlay Create(WebResponse.ResponseData source)
    {
        var response = new WebResponseIsPlay();
        string key = "isPlay";

        if (source.ContainsKey(key))
        {
            response.IsPlay = (int)source.Value[key];
        }

        if (source.ContainsKey("GameMode"))
        {
            response.GameMode = (string)source.Value["GameMode"];
        }
        return response;
    }
}
