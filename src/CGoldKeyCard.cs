/*
 * Runs a gold key card by moving the current player according to the card's GoldkeyIdx, then
 * raises the deck buff counters kept in CardMGR. Moves go through ActionMGR as a
 * CActionMoveActivePlayerWithNSteps request carrying one step count.
 */
using UnityEngine;

using UnityHelper;
using System.Collections.Generic;

using System.Linq.Expressions;
using dalmeTra.BlueMarbleM.Client;

public sealed class CGoldKeyCard : CCardBase
{
    public override bool DoAction(bool _bWhenObtained)
    {
        CPlayer   target = GameController.Instance.CurrentPlayer;
        int type                = (BaseInfo as CCardNewInfo).GoldkeyIdx;

        UnUse.Debugger.Log("GoldCardAction!", UnUse.Debugger.DebugLevel.All);


        if (BaseInfo != null)
        {
            // The player's current block is the start point for the distance to each goal.
            CBlock playerLand = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(target);
            int movingStep = 0;
            switch ( type )
            {
                case 10001:
                    break;
                case 10002:
                    // The first block of the given type is the goal, and its distance from the
                    // player becomes the step count; cases 10003 to 10005 repeat this with other
                    // block types.
                    List<CBlock> island = SingletonGO<LandMGR>.Instance.GetLandsByBlockType(7);
                    CBlock goalLand = island[0];
                    movingStep = SingletonGO<LandMGR>.Instance.GetDistanceBetweenLands(playerLand, goalLand);
                    object[] paramsCruise = { movingStep };
                    SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionMoveActivePlayerWithNSteps), paramsCruise, target);                    
                    break;

                case 10003:
                    List<CBlock> piaza = SingletonGO<LandMGR>.Instance.GetLandsByBlockType(5);
                    CBlock goalLand2 = piaza[0];
                    movingStep = SingletonGO<LandMGR>.Instance.GetDistanceBetweenLands(playerLand, goalLand2);
                    object[] paramsSubway = { movingStep };
                    SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionMoveActivePlayerWithNSteps), paramsSubway, target);
                    break;

                case 10004:
                    List<CBlock> knowledgeSquare= SingletonGO<LandMGR>.Instance.GetLandsByBlockType(8);
                    CBlock goalLand3 = knowledgeSquare[0];
                    movingStep = SingletonGO<LandMGR>.Instance.GetDistanceBetweenLands(playerLand, goalLand3);
                    object[] paramsThemePark = { movingStep };
                    SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionMoveActivePlayerWithNSteps), paramsThemePark, target);
                    break;

                case 10005:
                    List<CBlock> oilStation = SingletonGO<LandMGR>.Instance.GetLandsByBlockType(6);
                    CBlock goalLand4 = oilStation[0];
                    movingStep = SingletonGO<LandMGR>.Instance.GetDistanceBetweenLands(playerLand, goalLand4);
                    object[] paramsWaterfawl = { movingStep };
                    SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionMoveActivePlayerWithNSteps), paramsWaterfawl, target);
                    break;
                case 10008:
                    break;
                case 10010:
                    // Cases 10010 and 10011 move one step back or forward instead of to a goal
                    // block.
                    movingStep = -1;
                    object[] paramsResidence = { movingStep };
                    SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionMoveActivePlayerWithNSteps), paramsResidence, target);
                    break;
                case 10011:
                    movingStep = 1;
                    object[] paramsInn = { movingStep };
                    SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionMoveActivePlayerWithNSteps), paramsInn, target);
                    break;
                case 10012:
                    break;
                case 10013:
                    break;


            }
          
        }

        // Runs after every DoAction call, including the cases that do nothing.
        UpdateDeckBuff();

        return true;
    }

    private void UpdateDeckBuff()
    {
        // Each counter rises by one per draw of a card with the matching property and stops at 5,
        // so from 0 it reaches 5 after five draws.
        if (HasProperty(8) && SingletonGO<CardMGR>.Instance.EarningBuffForGoldKeyCard < 5)
        {
            SingletonGO<CardMGR>.Instance.EarningBuffForGoldKeyCard++;
        }
        if (HasProperty(16) && SingletonGO<CardMGR>.Instance.SpendingBuffForGoldKeyCard < 5)
        {
            SingletonGO<CardMGR>.Instance.SpendingBuffForGoldKeyCard++;
        }
    }

    /// <summary>
    /// Copies the first three card params and multiplies the first by a buff counter, e.g. Param[0]
    /// 100 with earning buff 3 gives 300; with properties 8 and 16 both set, the spending result
    /// replaces the earning one.
    /// </summary>
    private object[] GetParamsByDeckBuff()
    {
        // Fewer than three params gives null.
        if (BaseInfo == null || BaseInfo.Param == null || BaseInfo.Param.Length < 3)
            return null;

        object[] arrParams = new object[3];
        for (int i = 0; i < 3; i++ )
            arrParams[i] = BaseInfo.Param[i];

        int value = (int)arrParams[0];
        if (HasProperty(8))
        {
            value = (int)((int)arrParams[0] * SingletonGO<CardMGR>.Instance.EarningBuffForGoldKeyCard);
        }
        if (HasProperty(16))
        {
            value = (int)((int)arrParams[0] * SingletonGO<CardMGR>.Instance.SpendingBuffForGoldKeyCard);
        }

        return new object[] { value, arrParams[1], arrParams[2] };
    }
}
