/*
 * Replay-result menu: hides the replay option in spectator mode, passes replay and exit clicks to
 * AppMGR, and sends the back key to exit.
 */
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

public class GameUI_ReplayResult : ViewController
{
    public GameObject ReplayObj;
    public UIGrid     MenuGrid;
    
    private void Start()
    {
        ReplayObj      .SetActive( !MonoSingleton<GameClient>.Instance.SpectorMode );

        // Laid out after ReplayObj is toggled so the grid spaces only the entries left.
        MenuGrid.Reposition();
        
        AllowBackKey = true;
    }
   
    public void OnClickReplay()
    {
        SingletonGO<AppMGR>.Instance.ReplayGame();
    }

    public void OnClickExit()
    {
        SingletonGO<AppMGR>.Instance.ExitGame();
    }

    protected override void BackButton()
    {
        OnClickExit();
    }
}
