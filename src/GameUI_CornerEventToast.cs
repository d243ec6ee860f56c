/*
 * Fills a corner toast for an island or trip event with a localized message and an icon, then
 * hands the object back to the in-game pool 1.5 seconds later.
 */
using UnityEngine;

public class GameUI_CornerEventToast : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_Desc;

    public enum ToastType
    {
        IslandArrive = 0,
        IslandSuccess,
        IslandFail,
        SpaceTrip,
        BalloonTrip,
    }

    /// <summary>
    /// Only IslandFail uses leftTurnCount, as the format argument of its text. A type not matched
    /// by any branch keeps the previous text and icon but is still recycled.
    /// </summary>
    public void Init(ToastType toastType, int leftTurnCount = 0)
    {
        if (toastType == ToastType.IslandArrive)
        {
            //무인도 지역이 생겨 살아나갈 수 있도록 매 턴 [B]000[-]Point가 지급됩니다. [40338D][000][-](으)로 가서 탈출할 수 있도록 하십시오.
            string islandArriveTxt = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 45);
            // The arrival text takes the island turn count configured in the app settings as its
            // first format argument.
            string turnCount = AppMGR.Instance.SettingInfo.Island_Turns.ToString();
            m_Desc.text = string.Format(islandArriveTxt, turnCount);
            m_Icon.spriteName = "special_island_arrive";
        }
        else if (toastType == ToastType.IslandSuccess)
        {
            //무인도를 탈출하여 여행을 이어나갑니다.
            m_Desc.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 46);
            m_Icon.spriteName = "special_escape";
        }
        else if (toastType == ToastType.IslandFail)
        {
            //무인도를 탈출하지 못하여 [B]15초[-]를 경과하였습니다.
            string islandSuccessTxt = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 47);
            m_Desc.text = string.Format(islandSuccessTxt, leftTurnCount.ToString());
            m_Icon.spriteName = "special_island_fail";
        }
        else if (toastType == ToastType.SpaceTrip)
        {
            //지역을 초광속으로 이동합니다.
            m_Desc.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 55);
            m_Icon.spriteName = "special_space_arrive";
        }
        else if (toastType == ToastType.BalloonTrip)
        {
            //선물을 수령하였습니다.
            m_Desc.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 125);
            m_Icon.spriteName = "balloontrip_image";
        }

        // Recycling is scheduled on every call, so each shown toast removes itself after 1.5
        // seconds with no further calls.
        InGamePoolManager.Recycle(gameObject, 1.5f);
    }
}
