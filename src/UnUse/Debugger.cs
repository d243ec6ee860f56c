/*
 * Debug singleton holding cheat and test switches for the board game, a level filter for log
 * output, and the toggle that opens and runs the text cheat console. Log messages print only when
 * the filter is All or equals the message level, while warnings, errors and exceptions always
 * print. The console is a ConsoleModule added to this object: the first toggle adds it, the second
 * makes it run or store the typed command, and the module then destroys itself.
 */
using UnityEngine;

namespace UnUse
{
	public class Debugger : SingletonGO<Debugger>
    {
	    public enum DebugLevel
	    {
		    None,
		    All,
		    Network,
		    Game,
		    Ui,
		    Test,
	    }

	    bool bConsoleOn = false;
	    [SerializeField]
	    DebugLevel m_DebugLevel = DebugLevel.All;
        public bool bShowLandInfo = false;
        public bool bEscapeEnabled = false;
        public bool bNoTUTORIAL = true;
	    public bool bAutoPlayInPVP = true;
	    public bool bChanceCardAlwaysSuccess = false;
        public int DiceType = -1; // -1 : random, 0 : normal dice, 1 : extreem dice
        public int[] DiceValues = new int[2] { 6, 6 };  //컨트롤 주사위
        public bool bAllStartEvent = false;
        public bool bAllSuddenEvent = false;
        public int NextGoldkeyCardIndex = -1;
        public bool bForceFaceBalloon;

	    public bool bAISwitchToUser;
	    public bool bRandomPlayerEmoticon;

        public bool bAICcardreadyTrun = true;
        public int nAICcardReadyTurn = 5;
        public bool bForceTutorial = false;
    
        public int nTestEventObjectIdx = -1;
	    public bool bDiceTypeApply;
	    public bool bDiceControl;
	    public bool bAddChanceCardToP1;
	    public bool bAddChanceCardToP2;
	    public int[] ChanceCardIndex;
	    public int BattlForce;

	    public bool bForceClearAssetBundle;

        string m_szConsoleCommand;
        private static string logString = string.Empty;

        InfoModule LandInfoModule;
        CBlock SelectedLand;
        int DebugCounter;
        float DebugResetCounter;
        int DebugConsolClickCount;
        float DebugConsoltimer = 1.0f;
        static float logTime;
        public static int logCount;

	    public void Reset()
	    {
        }

	    public static void Log(object message, DebugLevel level = DebugLevel.All)
        {
            // With m_DebugLevel set to Game, a Game message prints but a message at the default
            // level All is dropped, because All acts as a wildcard only on the filter side.
            if(Instance.m_DebugLevel == DebugLevel.None)
                return;
            if (Instance.m_DebugLevel != level && Instance.m_DebugLevel != DebugLevel.All)
                return;
            Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }

        public static void LogException(System.Exception exception)
        {
            Debug.LogException(exception);
        }

        public void SetConsole()
        {
	        // During replay the toggle is refused entirely, so bConsoleOn keeps its value.
	        if (UnityHelper.MonoSingleton<GameClient>.Instance != null)
	        {
		        if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode)
		        { 
			        return;     
		        }
	        }

			// The closing toggle runs DoAction, which destroys the module, so the next toggle adds
			// a fresh one.
			bConsoleOn = !bConsoleOn;

            if (bConsoleOn)
            {
                gameObject.AddComponent<ConsoleModule>();
            }
            else
            {
                ConsoleModule cm = gameObject.GetComponent<ConsoleModule>();
                cm.DoAction();
            }
        }

        public void SetConsole_SaveCheat()
        {
            // Same toggle without the replay check; on closing, the typed text is stored instead
            // of run.
            bConsoleOn = !bConsoleOn;

            if (bConsoleOn)
            {
                gameObject.AddComponent<ConsoleModule>();
            }
            else
            {
                ConsoleModule cm = gameObject.GetComponent<ConsoleModule>();
                cm.DoSaveCheat();
            }
        }

	    public void CheatInput()
	    {
		    // Each call counts one press and restarts the one-second reset window.
		    DebugCounter++;

		    DebugResetCounter = 1.0f;
	    }

	    public static void ShowDebug(string str)
	    {
		    // Text is accepted only while logCount is positive; each accepted message uses up one
		    // count and gets a five-second display time.
		    if (logCount > 0)
		    {
			    logCount--;
			    logTime = 5f;
			    logString = str;
		    }
	    }

		public void ResetSelectedLand()
		{
			// InfoModule calls this when it closes, so the stale land reference is dropped.
			SelectedLand = null;
		}
    }
}
