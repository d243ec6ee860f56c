/*
 * Debug overlays drawn with Unity's immediate-mode GUI. InfoModule shows the selected land's name,
 * toll rate, owner and per-player capture turns, rebuilds that text every frame and closes on
 * Backspace. ConsoleModule collects a typed cheat command, and Debugger's toggle later calls
 * DoAction or DoSaveCheat, which run or store the command and then destroy the module. ConsoleNoti
 * is a small window showing a notice string.
 */
using UnityEngine;
using GameDefine;
using System.Collections.Generic;
using UnUse;

public sealed class InfoModule : FloatingModule
{
    public Rect startRect = new Rect(500, 20, 300, 500);
    CBlock SelectedLand;
    string szBuf;
	
    public void Init ( CBlock _land )
    {
		SelectedLand = _land;
		if (SelectedLand == null)
			return;
	}

    private void UpdateCaption()
    {
		if (SelectedLand == null)
			return;
		
		szBuf = string.Format("Name : {0} \n Buff :{1}\n", SelectedLand.Name, SelectedLand.GetTollRateByEvents());
		CPlayer owner = SelectedLand.Owner;
		if (owner != null)
		{
			// Player indices are zero-based, so the first player shows as 1P.
			szBuf += string.Format("Owner => {0}P", (GameController.Instance.GetPlayerIndex( owner )+1));
		}

		Dictionary<CPlayer, int> ThisDictionary = SelectedLand.CaptureTurnCountWithPlayers;
		if( null != ThisDictionary )
		{
			szBuf += "\n----------capture list----------\n";
			foreach(KeyValuePair<CPlayer, int> kvp in ThisDictionary)
			{
				CPlayer kp = kvp.Key;
				int turncount = kvp.Value;
				// Null players, bankrupt players and negative turn counts are left out of the
				// capture list.
				if(null == kp)
					continue;

				if(kp.IsBankrupted)
					continue;

				if(turncount < 0 )
					continue;

				szBuf += string.Format("Player {0} ({1}Turn)\n", GameController.Instance.GetPlayerIndex( kp )+1, turncount);
			}

			szBuf += "\n";
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Backspace or a missing land closes the panel; Debugger is told first so it drops its own
		// reference to the land.
		if ( Input.GetKeyDown(KeyCode.Backspace) || (SelectedLand == null) )
		{
			Debugger.Instance.ResetSelectedLand();
			
			Destroy(this);
			return;
		}			

        UpdateCaption();
	}
	
	void OnGUI ()
	{
        if (style == null)
        {
            style = new GUIStyle(GUI.skin.label);
            style.normal.textColor = Color.white;
            style.alignment = TextAnchor.MiddleCenter;
        }

        if (string.IsNullOrEmpty(szBuf))
        {
            szBuf = string.Empty;
        }

		GUI.color = Color.white;
		// Only the width and height of startRect are used, so the box is always drawn at the
		// top-left corner of the screen.
		GUI.TextField(new Rect(0, 0, startRect.width, startRect.height), szBuf);
	}
	
	void DoMyWindow (int windowID)
	{
	}
}

public sealed class ConsoleModule : FloatingModule
{
    public Rect startRect = new Rect(10, 100, 300, 50);
    TouchScreenKeyboard m_Kb;

    string szBuf = string.Empty;
    private string ascii = "abcdefghijklmnopqrstuvwxyz0123456789,";

	
    void Start()
    {
        Debug.Log("Console On");
		// Puts the field halfway down the screen plus half its height, e.g. a 1080-pixel screen
		// with height 50 gives y = 565.
		float fFloatH = (Screen.height + startRect.height)*0.5f;
		startRect.y = fFloatH;
    }
	
    void Update()
    {
        // Polls every allowed character each frame and appends those pressed this frame, in the
        // order they appear in ascii.
        for (int i = 0; i < ascii.Length; i++)
        {
            string s = ascii.Substring(i, 1);
            if (Input.GetKeyDown(s))
            {
                szBuf += s;
            }
        }

        if (Input.GetKeyDown(KeyCode.Backspace) && szBuf.Length > 0)
        {
            szBuf = szBuf.Substring(0, szBuf.Length - 1);
        }
    }

    void OnGUI()
    {
        GUI.color = Color.white;
        if (string.IsNullOrEmpty(szBuf))
        {
            szBuf = string.Empty;
        }

        // Assigning the returned value back lets edits made directly in the field replace the
        // buffer.
        szBuf = GUI.TextField(startRect, szBuf);
    }

    void DoMyWindow(int windowID)
    {
    }

    public void DoAction()
    {
        // A UIInput on the same object, when present, overrides the buffer with its value.
        UIInput ip = gameObject.GetComponent<UIInput>();
        if(ip != null)
        {
            szBuf = ip.value;
        }

        if (string.IsNullOrEmpty(szBuf))
        {
            Destroy(this);
            return;
        }

        bool isSucceeded = false;
        string szNoti = "Action: ";
        string cheat = szBuf.ToLower();
        if(cheat.StartsWith("addmoney"))
        {
            // The text after the eight-letter prefix is the amount: addmoney500 adds 500 to the
            // current player, and negative or non-numeric amounts do nothing.
            string addbreath = cheat.Substring(8);
            int nAddBreath = -1;
            if (int.TryParse(addbreath, out nAddBreath) && nAddBreath >= 0)
            {
                CPlayer player = GameController.Instance.CurrentPlayer;
                if (player != null)
                {
                    Debugger.Log("money", Debugger.DebugLevel.All);
                    player.AddMoney(nAddBreath, true);
                }
            }
        }
        else if(cheat.StartsWith("submoney"))
        {
            string submoney = cheat.Substring(8);
            int nSubmoney = -1;
            if (int.TryParse(submoney, out nSubmoney) && nSubmoney >= 0)
            {
                CPlayer player = GameController.Instance.CurrentPlayer;
                if (player != null)
                {
                    Debugger.Log("money", Debugger.DebugLevel.All);
                    player.ConsumeMoney(nSubmoney);
                }
            }
        }
        else
        {
            // Any command other than the two money commands is passed to PacketSend.Cheat as
            // lowercase text.
            PacketSend.Cheat(cheat);
        }

        if (isSucceeded)
        {
            GameObject go = new GameObject("noti");
            ConsoleNoti cn = go.AddComponent<ConsoleNoti>();
            cn.szBuf = szNoti;
            Destroy(go, 1f);
        }

        // The module always removes itself, so each console session handles one command.
        Destroy(this);
    }

    public void DoSaveCheat()
    {
        if (string.IsNullOrEmpty(szBuf))
        {
            Destroy(this);
            return;
        }

        bool isSucceeded = false;
        string szNoti = "Action: ";
        string cheat = szBuf.ToLower();

        // Stores the lowercase command under the SAVECHEAT key instead of running it.
        ComUtils.SavePlayerPrefs("SAVECHEAT", cheat, false);

        if(isSucceeded)
        {
            GameObject go = new GameObject("noti");
            ConsoleNoti cn = go.AddComponent<ConsoleNoti>();
            cn.szBuf = szNoti;
            Destroy(go, 1f);
        }

        Destroy(this);
    }
}


/// <summary>
/// ConsoleModule creates this on a new object with the notice text and destroys that object after
/// one second.
/// </summary>
public class ConsoleNoti:MonoBehaviour
{
    private GUIStyle style;
    public string szBuf;
    public Rect startRect = new Rect(100, 100, 300, 50);

    void OnGUI()
    {
        if (style == null)
        {
            style = new GUIStyle(GUI.skin.label);
            style.normal.textColor = Color.yellow;
            style.alignment = TextAnchor.MiddleCenter;
        }

        GUI.color = Color.white;
        // Every notice uses window id 2, and storing the returned rect keeps the position
        // GUI.Window reports.
        startRect = GUI.Window(2, startRect, DoMyWindow, string.Empty);
    }

    void DoMyWindow(int windowID)
    {
        GUI.Label(new Rect(0, 0, startRect.width, startRect.height), szBuf, style);
    }
}
