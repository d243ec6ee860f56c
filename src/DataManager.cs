/*
 * Holds lobby event banner data in a shared instance. SetLobbyEvent rebuilds the LobbyEvents list
 * from a server response, either unconditionally or, when tReSet is true, only if the event
 * indices differ. Each rebuild destroys the old banner textures. ReSetLobbyEvents returns the list
 * and flags to their starting values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;

public class DataManager
{
    public static DataManager SharedInstance = new DataManager();

	public DataManager()
	{
        // 10 is only the initial capacity; the list grows past it.
        LobbyEvents = new List<LobbyEvent>(10);
	}

	#region 이벤트 배너
	/// <summary>
	/// One banner entry; setters are internal, and Image is filled in separately after creation.
	/// </summary>
	public class LobbyEvent
	{
		public int Index { get; internal set; }
		public string Banner { get; internal set; }
		public int Type { get; internal set; }
		public string Link { get; internal set; }
		public Texture Image { get; internal set; } 
        public bool Error { get; internal set; } 
	}
	public List<LobbyEvent> LobbyEvents { get; private set; }

	/// <summary>
	/// Set by a tReSet call that found a difference, and cleared otherwise.
	/// </summary>
	public bool m_ReSet;
    public int m_Lobby_ver;
    public bool m_isfrist = true;

    /// <summary>
    /// Besides clearing, sets the version back to 0.
    /// </summary>
    public void ReSetLobbyEvents()
	{
		LobbyEvents.Clear();
        m_ReSet = false;
        m_isfrist = true;
        m_Lobby_ver = 0;
	}

	/// <summary>
	/// A null response or a null list changes nothing, not even the version.
	/// </summary>
	public void SetLobbyEvent(WebResponseLobbyEvent response, bool tReSet = false)
	{
		if(response != null && response.eventList != null)
		{
            if(tReSet == true)
            {
                if ( LobbyEvents.Count < 0 )
                    return;

                // A count mismatch alone forces a rebuild.
                if(response.eventList.Count != LobbyEvents.Count)
                {
                    m_ReSet = tReSet;
                }
                else
                {
                    m_ReSet = false;
                    // With equal counts, each current index is searched for in the response:
                    // current {3,5} against response {3,7} leaves 5 unfound, so a rebuild follows.
                    for (int n = 0; n < LobbyEvents.Count; n++)
                    {
                        bool found = false;
                        for (int m = 0; m < response.eventList.Count; m++)
                        {
                            if(LobbyEvents[n].Index == response.eventList[m].idx)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found == false)
                        {
                            m_ReSet = tReSet;
                        }
                    }
                }
                if(m_ReSet == true)
                {
                    for (int i = 0; i < LobbyEvents.Count; i++)
                    {
                        if (LobbyEvents[i].Image != null)
                        {
                            // Textures are Unity objects and are destroyed explicitly; clearing
                            // the list alone would not release them.
                            UnityEngine.Object.Destroy(LobbyEvents[i].Image);
                        }
                        LobbyEvents[i] = null;
                    }
                    LobbyEvents.Clear();
                    for (int i = 0; i < response.eventList.Count; i++)
                    {
                        int n;
                        // Entries whose bType is not an integer are dropped: "2" gives Type 2, "x"
                        // is skipped. The list can then hold fewer entries than the response, so
                        // the next tReSet call sees a count mismatch.
                        if (int.TryParse(response.eventList[i].bType, out n) == false)
                            continue;

                        LobbyEvent lobbyEvent = new LobbyEvent();
                        lobbyEvent.Index = response.eventList[i].idx;
                        lobbyEvent.Banner = response.eventList[i].Banner;
                        lobbyEvent.Link = response.eventList[i].bLink;
                        lobbyEvent.Type = n;
                        lobbyEvent.Error = false;
                        LobbyEvents.Add(lobbyEvent);
                    }
                    // Texture loading is started only here, and only for the Global target with
                    // Korean or for the Thailand target.
                    if ((AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Global &&
                        AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr) ||
                        AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand)
                    {
                        LobbySceneController.Instance.m_LobbyUIBanner.initLoadTexture();
                    }
                
                }
            }
            else
            {
                // Without tReSet, the list is always rebuilt, with no comparison and no texture
                // load.
                for (int i = 0; i < LobbyEvents.Count; i++)
                {
                    if (LobbyEvents[i].Image != null)
                    {
                        UnityEngine.Object.Destroy(LobbyEvents[i].Image);
                    }
                    LobbyEvents[i] = null;
                }
            
                LobbyEvents.Clear();
                for (int i = 0; i < response.eventList.Count; i++)
                {
                    int n;
                    if (int.TryParse(response.eventList[i].bType, out n) == false)
                        continue;

                    LobbyEvent lobbyEvent = new LobbyEvent();
                    lobbyEvent.Index = response.eventList[i].idx;
                    lobbyEvent.Banner = response.eventList[i].Banner;
                    lobbyEvent.Link = response.eventList[i].bLink;
                    lobbyEvent.Type = n;
                    lobbyEvent.Error = false;
                    LobbyEvents.Add(lobbyEvent);
                }
            }
            // Recorded for every non-null response with a list, even when nothing was rebuilt.
            m_Lobby_ver = response.Lobby_ver;
		}
	}
	#endregion

	/// <summary>
	/// Personas of the character select (CharChoice table Idx, 1-based; 0 = none). SULLY is taken as
	/// Idx 1, the persona character select selects first: the project names no other.
	/// </summary>
	public static class PersonaSelectEnums
	{
		public enum PERSONAL
		{
			SULLY = 1,
		}
	}
}
