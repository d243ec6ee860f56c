/*
 * Builds an object from a decrypted JSON push message: Create reads the top-level "cmd" string,
 * parses it into the integer Command, and wraps "data" as a WebResponse.ResponseData so its
 * result, code and message read the same way as in a web reply.
 */
using System.Collections;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json.Linq;

public class PoolingResponse
{
    public string cmd;
    public WebResponse.ResponseData Data; 
    public int Command;

    public const int SOCIAL_VERSUSL_INVITED = 500;   // 소셜 : 솔로 배틀 초청
    public const int EMERGENCY_NOTICE = 900;      // 서버 긴급 공지
    public PoolingResponse()
    {
    }

    public static PoolingResponse Create(string decrypted)
    {
        var source = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(decrypted);

        var response = new PoolingResponse();
        if (source.ContainsKey("cmd"))
        {
            response.cmd = source["cmd"].ToString();
            // A non-numeric cmd leaves Command at 0.
            int.TryParse(response.cmd, out response.Command);
        }
            

        if (source.ContainsKey("data"))
            response.Data = new WebResponse.ResponseData((IDictionary<string, JToken>)source["data"]);

        return response;
    }
}
