/*
 * Runs an auto-play countdown for certain in-game popups. Enabling a popup registers its
 * end-of-auto-play callback and picks a time from its concrete type. Update then counts that time
 * down, and on expiry it switches auto-play on and lets OnPlayAuto act for the player. GuiMGR is
 * told when a count starts, except for the island popup, and again whenever the popup is disabled.
 */
using dalmeTra.BlueMarbleM.Client.UI;

public class GameUIPopupWithAuto : ViewController
{
    [UnityEngine.SerializeField]
    private UI_AutoTimer uiTimer;
    int auto_time = 5;
    /// <summary>
    /// Seconds left. It counts down in unscaled time, so a paused or slowed timeScale does not stop
    /// it.
    /// </summary>
    float fTempTime = 5f;
    /// <summary>
    /// True while a countdown runs; Update ignores the timer otherwise.
    /// </summary>
    protected bool bRequest = false;
    protected bool ignoreReset=false;
    protected virtual void OnEnable()
    {
        SingletonGO<AppMGR>.Instance.SetEndAutoPlayDelegate(evEndPlayAuto);
        getAutoTime();
    }
    void OnDisable()
    {
        if (SingletonGO<GuiMGR>.Instance != null)
        {
            SingletonGO<GuiMGR>.Instance.RemoveTimerPopup();
        }
    }

    protected void getAutoTime()
    {
        // Story mode and spectating clear the request and start no countdown.
        if(GameController.Instance.Mode == GameController.GameMode.Story || UnityHelper.MonoSingleton<GameClient>.Instance.SpectorMode)
        {
            bRequest = false;
            return;
        }
        string temp = string.Empty;
        if (this is GameUI_OwnerCard)
        {
            auto_time = 10;
        }
        else if (this is GameUI_DesertIsland)
        {
            auto_time = 10;
            temp = "ISLAND_AUTO_TIME";
        }
        else if (this is GameUI_TollLackChoice)
        {
            auto_time = 10;
        }
        else if(this is GameUI_SelectCancelPopup)
        {
            auto_time = 10;
        }
        else if(this is UI_SelectSkillRevival)
        {
            auto_time = 10;
        }
        else if (this is GameUI_TakeOver)
        {
            auto_time = 10;
        }
        else if (this is GameUI_FreePassCard)
        {
            auto_time = 10;
        }
        else if (this is GameUI_DiceButton)
        {
            auto_time = 20;
        }
        else if (this is GameUI_SelectPassCard)
        {
            auto_time = 10;
        }
        else
        {
            // Types not listed here keep bRequest as it was and do not register with GuiMGR.
            return;
        }
        if(temp != "ISLAND_AUTO_TIME")
        {
            SingletonGO<GuiMGR>.Instance.AddTimerPopup();
        }

        // When auto-play is already on, every listed type waits only 2 seconds.
        if(SingletonGO<AppMGR>.Instance.IsAutoPlay())        
        {
            auto_time = 2;
        }
        if (auto_time <= 0)
        {
            auto_time = 5;	   		   
		}
		fTempTime = auto_time;
        bRequest = true;
    }
	
	protected virtual void Update()
    {
        if (!SingletonGO<AppMGR>.Instance.AutoSwitch)
        {
            return;
        }
        if (bRequest)
        {
            fTempTime -= UnityEngine.Time.unscaledDeltaTime;
            // The digit shows only in the last five seconds: with 3.4 left it shows 4, and with
            // 0.2 left it shows 1. Before that the timer stays hidden.
            if(fTempTime < 5f)
            {
                uiTimer.SetTime((int)fTempTime + 1);
            }
            else
            {
                hideTimer();
            }
            if (fTempTime < 0.0f)
            {
                // On expiry, auto-play is turned on if it is off. The request is cleared before
                // OnPlayAuto so the action runs once, then the timer is hidden.
                if(!SingletonGO<AppMGR>.Instance.IsAutoPlay())
                    SingletonGO<AppMGR>.Instance.SetAutoPlayInVersusMode(true, false);
                bRequest = false;
                OnPlayAuto();
                hideTimer();
            }
        }
    }

    protected virtual void hideTimer()
    {
        if( uiTimer != null)
        {
            uiTimer.gameObject.SetActive(false);
        }
    }

    protected virtual void evEndPlayAuto()
    {
    }

    protected virtual void OnPlayAuto()
	{		
	}

    public void ResetAutoTime()
    {
        if (ignoreReset)
        {
            return;
        }
        // The count restarts only in modes at or after Pvp in enum order, and only while more than
        // 2 seconds remain, so a nearly finished count is not extended.
        if (GameController.Instance.Mode >= GameController.GameMode.Pvp && fTempTime > 2)
        {
            getAutoTime();
        }
    }
}
