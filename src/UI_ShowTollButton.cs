/*
 * Toggle button for showing toll fees on all land tiles. Start applies the user's saved setting.
 * Each click during play flips the local state, swaps the icon sprite and tells the land manager
 * to show or hide every toll.
 */
using UnityEngine;

public sealed class UI_ShowTollButton : MonoBehaviour
{
    const string ICON_ON  = "btn_right_toll_on";
	const string ICON_OFF = "btn_right_toll_off";

    public UISprite m_Icon;
    bool visible = false;
    CPlayer m_Player;
    void Start()
    {
        // The loop stops at the first playable player.
        for (int i = 0; i < GameController.Instance.PlayerCount; ++i)
        {
            m_Player = GameController.Instance.GetPlayerByIndex(i);
            if (CPlayer.IsPlayable(m_Player))
            {
                break;
            }
        }

        ShowTollFee(SingletonGO<UserAccount>.Instance.ShowTollFee);
    }

    void ShowTollFee(bool state)
    {
        visible = state;

        if (state)
        {
            m_Icon.spriteName = ICON_ON;
        }
        else
        {
            m_Icon.spriteName = ICON_OFF;
        }

        SingletonGO<LandMGR>.Instance.ShowTollfeeAll(state);
    }

    public void onClickShowTollButton()
    {
        if (!GameController.Instance.IsGamePlaying) return;

        ShowTollFee(!visible);
    }


}
