/*
 * Shows the gold key card popup for a server event. Enter parses the JSON raw text of the
 * PacketEvent in Params[0] and filters out events that show nothing. It then looks the card up in
 * the deck and spawns GameUI_GoldKey. Update waits on the popup's IsActionDone and ends at once
 * when no popup was made.
 */
using UnityEngine;

using UnityHelper;



namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class CActionOpenGoldKeyCard : CActionBase
    {
        public CActionOpenGoldKeyCard()
            : base()
        {
            Init(ActionQueueType.ByOrder, ActorType.Game, ActorType.PlayerActive, null);
        }

        public override void Enter()
        {
            base.Enter();

            PacketEvent evt = (PacketEvent)(Params[0]);

            ResponseGoldKeyResult response = JsonUtility.FromJson<ResponseGoldKeyResult>(evt.Raw);
            // 상대방 황금열쇠 보류
            CPlayer targetPlayer = GameController.Instance.GetPlayerByTurn(response.UserId);
            // Event type 5 for a player other than the user's shows nothing. Like the other early
            // exits, it calls Release and leaves uiGoldKey null, so Update returns true.
            if(response.EventType == 5 && !GameController.Instance.IsUserPlayer(targetPlayer))
            {
                Release();
                return;
            }
			// 타인에 의한 강제 사용 체크
			if (response.EventType == 2)
            {
                // For event type 2, only the four card ids listed continue; any other id ends the
                // action.
                if(response.UIParams.PopupByCardId != 10006 && 
                   response.UIParams.PopupByCardId != 10009 &&
                   response.UIParams.PopupByCardId != 10014 &&
                   response.UIParams.PopupByCardId != 10019)
                {
                    Release();
                    return;
                }
            }

            CCardBase openedCard = SingletonGO<CardMGR>.Instance.GetCardFromDeck(response.UIParams.PopupByCardId);
            // A card id missing from the deck ends the action without a popup.
            if(openedCard == null)
            {
                Release();
                return;
            }

            var obj = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_GoldKey", true);
            uiGoldKey = obj.GetComponent<GameUI_GoldKey>();

            if (uiGoldKey != null)
            {
                uiGoldKey.Init(targetPlayer, openedCard, response.UIParams.PopupByCardId, response.UIParams.HaveCardId, response.EventType);
            }

            return;
        }

        public override bool Update(float deltaTime)
        {
            return this.uiGoldKey != null ? this.uiGoldKey.IsActionDone : true;
        }

        private GameUI_GoldKey uiGoldKey;

        private struct ResponseGoldKeyResult
        {
            public int EventType;
            public long UserId;

            public ParamData UIParams;

            /// <summary>
            /// ParamData is marked Serializable so JsonUtility fills the nested UIParams field.
            /// Fields are matched by name against the JSON keys.
            /// </summary>
            [System.Serializable]
            public struct ParamData
            {
                public int HaveCardId, PopupByCardId;
            }
        }
    }
}
