/*
 * Every request runs as a coroutine that wraps the form with one shared, mutable header and posts
 * it as JSON. The reply, or any transport or parse failure, becomes a single response dictionary
 * for the caller. Request increments requestCount before the coroutine starts, and SendRequest
 * decrements it once the reply is handled, so IsStateIdle is true only when nothing is in flight.
 * Recognised common keys in a parsed reply reach their setters before the callback runs. The
 * texture helpers cache downloads on disk, and a polling loop asks the server for messages every
 * ten seconds while connected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using dalmeTra.BlueMarbleM.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

/// <summary>
/// Web 서버 통신 관리. WebRequest의 요청을 AppSettings의 서버 주소 + 패킷 URL로 POST(JSON: header, data)하고,
/// 응답(WebResponse: success, sequence, resCode, resMessage, currentDate, data)의 data를 콜백에 넘긴다.
/// data의 공통 데이터(userLogin, userInfo, userGameSet, inventory)는 콜백 전에 반영하고,
/// 통신 실패도 Success가 false인 ResponseData(result, resCode, resMessage)로 콜백에 넘긴다.
/// </summary>
public class NetworkMGR : SingletonGO<NetworkMGR>
{
    /// <summary>
    /// 접속 서버 정보 (user/getServers 의 servers 항목). Group 1 로비, 6 약관, 7 개인정보, 8 고객센터 ...
    /// </summary>
    public class ServerInfo
    {
        public int Group;
        public string Address;
        public int Port;

        /// <summary>
        /// Port is read only when the key is present, so it keeps its previous value when the entry
        /// omits it, which is 0 on a fresh instance. Group and Address are read without that check.
        /// </summary>
        public void Set(IDictionary<string, JToken> source)
        {
            Group = source["Group"].Value<int>();
            Address = source["Address"].Value<string>();
            if (source.ContainsKey("Port"))
                Port = source["Port"].Value<int>();
        }
    }

    // 폴링 요청 간격(초)
    private const float PollingInterval = 10.0f;

    /// <summary>
    /// Keyed by server group number and replaced wholesale by ResponseServerList.
    /// </summary>
    private Dictionary<int, ServerInfo> serverList = new Dictionary<int, ServerInfo>();
    /// <summary>
    /// One header instance is reused for every request. SendRequest overwrites its fields and bumps
    /// Sequence each time, so each packet carries the values current when it is built.
    /// </summary>
    private NetworkProtocol.Header header = new NetworkProtocol.Header();
    /// <summary>
    /// Counts requests from the moment Request is called until SendRequest has handled the reply;
    /// IsStateIdle reads it.
    /// </summary>
    private int requestCount;
    /// <summary>
    /// Non-null while the polling loop runs; ConnectPolling checks it so it never starts a second
    /// loop.
    /// </summary>
    private Coroutine pollingCoroutine;

    /// <summary>
    /// 서버로 요청 처리중이 아닌 경우 true
    /// </summary>
    public bool IsStateIdle
    {
        get { return requestCount == 0; }
    }

    public void ResponseServerList(Dictionary<int, ServerInfo> serverList)
    {
        // Keeps the caller's dictionary by reference rather than copying it, so later changes the
        // caller makes to it show up in lookups here.
        this.serverList = serverList;
    }

    public ServerInfo GetServerbyGroup(int group)
    {
        ServerInfo info;
        // TryGetValue leaves info null when the group is missing, so callers get null rather than
        // an exception.
        serverList.TryGetValue(group, out info);
        return info;
    }

    public void SetLastResVersion(int lastResVersion)
    {
        // Stored on the shared header, so every later request carries this version until it is set
        // again.
        header.LastResVer = lastResVersion;
    }

    /// <summary>
    /// NetworkCommon.NetEvent(WebPacketCommand) 요청. IsMessageSkip이 아닌 Command는 로비에서 실패 메세지를 토스트로 보여준다.
    /// </summary>
    public void Request(int netEvent, Dictionary<string, object> form, UnityAction<WebResponse.ResponseData> callback)
    {
        // The command id is turned into a URL. showMessage is the inverse of IsMessageSkip, so a
        // command flagged to skip never shows a toast.
        Request(NetworkCommon.WebPacketCommand.GetPacketUrl(netEvent), form, callback, !NetworkCommon.WebPacketCommand.IsMessageSkip(netEvent));
    }

    /// <summary>
    /// URL 요청. 실패 메세지는 호출한 곳에서 처리한다.
    /// </summary>
    public void Request(string url, Dictionary<string, object> form, UnityAction<WebResponse.ResponseData> callback)
    {
        // Passes showMessage as false, so a failed URL request never shows a toast here.
        Request(url, form, callback, false);
    }

    private void Request(string url, Dictionary<string, object> form, UnityAction<WebResponse.ResponseData> callback, bool showMessage)
    {
        // Incremented before the coroutine starts, so IsStateIdle turns false at once, even before
        // the packet is built.
        requestCount++;
        StartCoroutine(SendRequest(url, form, callback, showMessage));
    }

    private IEnumerator SendRequest(string url, Dictionary<string, object> form, UnityAction<WebResponse.ResponseData> callback, bool showMessage)
    {
        WebResponse.ResponseData response;
        // Set only when the body parsed. It gates the common data update below, so error responses
        // never touch account state.
        bool received = false;
        if (string.IsNullOrEmpty(url))
        {
            // An empty URL skips the network entirely and produces a failure with code 0.
            response = CreateErrorResponse(0, "Unknown request");
        }
        else
        {
            // Header fields are refreshed from the current settings and login on every call, so a
            // language or login change takes effect on the next request.
            header.Lang = AppSettings.Instance.CurrentLanguage.ToString();
            header.AppVer = AppSettings.Instance.ApplicationVersion;
            header.Device = Application.platform.ToString();
            header.Market = AppSettings.Instance.MarketKind.ToString();
            // Sequence grows by one for each request that is actually sent and is never reset
            // here. An empty URL does not advance it.
            header.Sequence++;
            header.UserId = SingletonGO<UserAccount>.Instance.UserLogin.UserId;
            header.UserSecretKey = SingletonGO<UserAccount>.Instance.UserLogin.UserSecretKey;
            header.ServiceTarget = (int)AppSettings.Instance.ServiceTarget;

            var packet = new Dictionary<string, object>();
            packet.Add("header", header);
            packet.Add("data", form);
            // The body is the JSON of an object with header and data keys, encoded as UTF-8; the
            // form dictionary is serialised as given.
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(packet));

            // TrimEnd removes trailing slashes from the base address, so a url that starts with a
            // slash does not create a double slash. The using block disposes the request once the
            // reply is handled.
            using (var request = new UnityWebRequest(AppSettings.Instance.ConnectionAddress.TrimEnd('/') + url, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(body)))
            {
                request.SetRequestHeader("Content-Type", "application/json");
                yield return request.SendWebRequest();

                // Network and HTTP errors both become a failure response carrying the status code
                // and the error text.
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.LogWarningFormat("NetworkMGR.Request() : {0} Error: {1}, Code: {2}", url, request.error, request.responseCode);
                    response = CreateErrorResponse((int)request.responseCode, request.error);
                }
                else
                {
                    try
                    {
                        // Any exception thrown while parsing the body is caught below and turned
                        // into a failure response with the exception message, instead of escaping
                        // the coroutine.
                        WebResponse webResponse = WebResponse.Create(request.downloadHandler.text);
                        DateTime serverTime;
                        // The server clock is updated only when currentDate parses; otherwise the
                        // previous m_ServerTime stays.
                        if (DateTime.TryParse(webResponse.currentDate, out serverTime))
                            SingletonGO<UserAccount>.Instance.m_ServerTime = serverTime;
                        response = webResponse.Data;
                        // Set only after Data has been taken, so an exception on an earlier line
                        // leaves received false.
                        received = true;
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarningFormat("NetworkMGR.Request() : {0} Parse error: {1}", url, e.Message);
                        response = CreateErrorResponse((int)request.responseCode, e.Message);
                    }
                }
            }
        }

        // Decremented before the common data setters and the callback run, so IsStateIdle is
        // already true when the callback sees the response.
        requestCount--;

        // 공통 데이터는 응답마다 반영한다.
        if (received)
        {
            // Each common key present in a parsed reply is handed to its setter before the
            // callback, so the callback reads account data that is already updated.
            if (response.ContainsKey(WebResponse.CommonKeyUserLogin))
                WebResponseLogin.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyUserInfo))
                WebResponseUserInfo.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyUserGameSet))
                WebResponseGameSetting.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyUserPVPInfo))
                WebResponsePVPInfo.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyInventory))
                WebResponseInventory.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyDecks))
                WebResponseDeckList.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyChars))
                WebResponseCharacterInfo.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyOparts))
                WebResponseOpartsInfo.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyHeros))
                WebResponseAllHeroList.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyDices))
                WebResponseDiceList.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyAdventures))
                WebResponseAdventureDetail.Set(response);
            if (response.ContainsKey(WebResponse.CommonKeyAchievedQuests))
                WebResponseQuestTutorialAchieved.Set(response);
        }

        // A toast needs all four conditions: a failed response, a caller that asked for messages,
        // non-empty text and a live LobbySceneController. Outside the lobby, the failure only
        // reaches the callback.
        if (!response.Success && showMessage && !string.IsNullOrEmpty(response.ResponseMessage) && LobbySceneController.Instance != null)
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage);

        // The callback may be null, as in SendDebugMessage. It is called on the success path and
        // on every failure path alike.
        if (callback != null)
            callback(response);
    }

    private static WebResponse.ResponseData CreateErrorResponse(int code, string message)
    {
        var data = new Dictionary<string, JToken>();
        // Uses the same key layout as a server reply, with result, code and message, so callers
        // read local failures the same way as server ones. A null message becomes an empty string.
        data.Add(WebResponse.ResultKey, "N");
        data.Add(WebResponse.ResponseCodeKey, code);
        data.Add(WebResponse.ResponseMessageKey, message ?? string.Empty);
        return new WebResponse.ResponseData(data);
    }

    /// <summary>
    /// 에러 메세지 보내기
    /// </summary>
    public void SendDebugMessage(string message)
    {
        var form = new Dictionary<string, object>();
        form.Add("message", message);
        // The callback is null, so the outcome is dropped. Whether a failure shows a toast depends
        // on IsMessageSkip for this command.
        Request(NetworkCommon.WebPacketCommand.SEND_DEBUG_MESSAGE, form, null);
    }

    /// <summary>
    /// 네이티브 로그인 정보가 없는 경우: 로그아웃 후 Entry로.
    /// </summary>
    public void LoginInfoError()
    {
        Debug.LogWarning("NetworkMGR.LoginInfoError() : native login is missing.");
        BaseLogin.LogOut();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Entry");
    }

    #region Texture

    /// <summary>
    /// path에 저장된 이미지가 있으면 읽고, 없으면 url에서 받아 path에 저장한 뒤 texture에 넣는다.
    /// </summary>
    public void DownloadTexture(string url, string path, UITexture texture)
    {
        StartCoroutine(DownloadTextureRoutine(url, path, texture));
    }

    private IEnumerator DownloadTextureRoutine(string url, string path, UITexture target)
    {
        Texture2D texture = null;
        // A cached file wins: when path exists, the url is never requested, so a changed remote
        // image is not picked up until the file is removed.
        if (File.Exists(path))
        {
            // The 2x2 size is only a placeholder, because LoadImage resizes the texture to the
            // decoded image.
            texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(path));
        }
        else
        {
            // Waits on the download coroutine directly. The lambda copies its result into texture,
            // which stays null if the download fails.
            yield return LoadTextureRoutine(url, (downloaded) => texture = downloaded);
            if (texture != null)
            {
                // CreateDirectory creates any missing folders and does nothing if they already
                // exist. The image is saved as PNG whatever format it was downloaded in.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, texture.EncodeToPNG());
            }
        }

        // A null target still lets the download and caching happen; only the assignment is
        // skipped.
        if (texture != null && target != null)
            target.mainTexture = texture;
    }

    /// <summary>
    /// url의 이미지를 받아 callback에 넘긴다. 실패하면 null.
    /// </summary>
    public void LoadTexture(string url, UnityAction<Texture2D> callback)
    {
        StartCoroutine(LoadTextureRoutine(url, callback));
    }

    private IEnumerator LoadTextureRoutine(string url, UnityAction<Texture2D> callback)
    {
        using (UnityWebRequest request = UnityWebRequestTexture.GetTexture(url))
        {
            yield return request.SendWebRequest();

            // The callback is invoked without a null check on both paths, so LoadTexture needs a
            // non-null callback. It receives null on error.
            if (request.isNetworkError || request.isHttpError)
            {
                Debug.LogWarningFormat("NetworkMGR.LoadTexture() : {0} Error: {1}", url, request.error);
                callback(null);
            }
            else
            {
                callback(DownloadHandlerTexture.GetContent(request));
            }
        }
    }

    #endregion

    #region Polling

    /// <summary>
    /// 로비에 있는 동안 서버 메세지(PoolingResponse)를 주기적으로 요청한다.
    /// </summary>
    public void ConnectPolling()
    {
        // Calls made while a loop is running do nothing, so at most one polling loop exists.
        if (pollingCoroutine == null)
            pollingCoroutine = StartCoroutine(Polling());
    }

    public void DisconnectPolling()
    {
        // The null check lets this be called when polling never started. The field is cleared so a
        // later ConnectPolling can start a new loop.
        if (pollingCoroutine != null)
            StopCoroutine(pollingCoroutine);
        pollingCoroutine = null;
    }

    private IEnumerator Polling()
    {
        while (true)
        {
            // The wait comes first, so the first poll goes out ten seconds after ConnectPolling,
            // not at once.
            yield return new WaitForSeconds(PollingInterval);

            bool received = false;
            Request(NetworkCommon.WebPacketCommand.POOLING, new Dictionary<string, object>(), (response) =>
            {
                received = true;
                OnPolling(response);
            });
            // The next wait starts only after the reply arrives, so polls never overlap and the
            // real spacing is ten seconds plus the request time. Stopping the loop here does not
            // cancel a request already sent; its reply still reaches OnPolling.
            yield return new WaitUntil(() => received);
        }
    }

    /// <summary>
    /// 응답의 messages: 암호화된 PoolingResponse 목록 (cmd, data).
    /// </summary>
    private void OnPolling(WebResponse.ResponseData response)
    {
        // Failed polls and replies with no messages key are ignored, so a network failure simply
        // waits for the next cycle.
        if (!response.Success || !response.ContainsKey("messages"))
            return;

        foreach (JToken message in response.Value["messages"])
        {
            // Each entry is a string that is decrypted with AES256.AESDecrypt256 and then parsed
            // into a command and its data.
            PoolingResponse polled = PoolingResponse.Create(AES256.AESDecrypt256(message.Value<string>()));
            // Commands other than the two cases below are ignored.
            switch (polled.Command)
            {
                case PoolingResponse.SOCIAL_VERSUSL_INVITED:
                    List<WebResponseAlertList.Invited> invited = WebResponseAlertList.Create(polled);
                    // The invite list is handed on only when the lobby controller exists;
                    // otherwise it is dropped.
                    if (invited != null && LobbySceneController.Instance != null)
                        LobbySceneController.Instance.SettingFriendInfo(invited);
                    break;
                case PoolingResponse.EMERGENCY_NOTICE:
                    string notice = WebResponseEmergencyNotice.Create(polled);
                    if (!string.IsNullOrEmpty(notice))
                        SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(notice, null);
                    break;
            }
        }
    }

    #endregion
}
