/*
 * Reads lobby event banners and a lobby version number from a server response; each event carries
 * an index, banner, type string and link string.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseLobbyEvent {
    public List<LobbyEvent> eventList;
    /// <summary>
    /// Bound to the key Lobby_ver exactly as written, case included.
    /// </summary>
    public int Lobby_ver;

    /// <summary>
    /// Serializable so JsonUtility can fill the eventList entries.
    /// </summary>
    [System.Serializable]
    public class LobbyEvent {
        public int idx;
        public string Banner;
        public string bType;
        public string bLink;
    }

    public static WebResponseLobbyEvent Create(WebResponse.ResponseData source) {
        WebResponseLobbyEvent data = new WebResponseLobbyEvent();
        data = JsonUtility.FromJson<WebResponseLobbyEvent>(source.Value.ToString());
        return data;
    }
}
