/*
 * Scene component that holds four players' GoodsItem slots along with gauge, needle and turn count
 * widgets. GetPositionTransform returns the transform list for a player seat: the money list when
 * the app's capital type is 1, or the troops list when it is 2.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class Goods : MonoBehaviour
{
    public GoodsItem Player1;
    public GoodsItem Player2;
    public GoodsItem Player3;
    public GoodsItem Player4;
    public Transform Needle;
    public UISprite TopGauge;
    public UILabel TurnCount;
    public Transform BottomGauge1;
    public Transform BottomGauge2;
    public Transform BottomGauge3;

    public List<Transform> GetPositionTransform(int index)
    {
        List<Transform> todo = null;

        // With three players, seat index 2 maps to the fourth slot, so Player3 is skipped. For
        // example, index 2 returns Player4's list.
        if (GameController.Instance.PlayerCount == 3 && index == 2)
            index = 3;

        if (SingletonGO<AppMGR>.Instance.SettingInfo.CapitalType == 1)
        {
            switch (index)
            {
                case 0:
                    todo = Player1.MoneyList;
                    break;
                case 1:
                    todo = Player2.MoneyList;
                    break;
                case 2:
                    todo = Player3.MoneyList;
                    break;
                case 3:
                    todo = Player4.MoneyList;
                    break;
            }
        }

        if (SingletonGO<AppMGR>.Instance.SettingInfo.CapitalType == 2)
        {
            switch (index)
            {
                case 0:
                    todo = Player1.TroopsList;
                    break;
                case 1:
                    todo = Player2.TroopsList;
                    break;
                case 2:
                    todo = Player3.TroopsList;
                    break;
                case 3:
                    todo = Player4.TroopsList;
                    break;
            }
        }
        return todo;
    }
}
