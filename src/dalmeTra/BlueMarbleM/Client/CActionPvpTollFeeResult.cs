/*
 * Shows the result of a toll payment. Enter starts a coroutine on ActionMGR that parses the
 * response, clears the paying player's balloon, and creates a pay record when it has anyone to
 * list. It then waits one second and sets finished. Update returns that flag, which keeps the
 * ordered action queue waiting until then.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace dalmeTra.BlueMarbleM.Client
{
    public class CActionPvpTollFeeResult : CActionBase
    {
        /// <summary>
        /// Parsed by ResponseGame.Create. PayRecord lists the receivers and senders, each with an
        /// amount and a user id.
        /// </summary>
        public class ResponsePayTollFeeResult
        {
            [System.Serializable]
            public class PayRecordData
            {
                [System.Serializable]
                public class ParamData
                {
                    public Int64 Price;
                    public Int64 UserId;
                }

                public System.Int32 PayType;
                public List<ParamData> Receiver;
                public List<ParamData> Sender;
            }

            public PayRecordData PayRecord;
            public System.Int32 Price;
            public System.Int64 UserId;
        }

        /// <summary>
        /// Set only at the end of Action; until then Update keeps the action running.
        /// </summary>
        private bool finished;

        public CActionPvpTollFeeResult()
        {
            Command = H_SERVERPACKET.VA_PAY_TOLLFEERESULT_S2AC;
            this.Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        // Use this for initialization
        override public void Enter()
        {
            SingletonGO<ActionMGR>.Instance.StartCoroutine(this.Action());
        }

        // Update is called once per frame
        override public bool Update(float deltaTime)
        {
            return finished;
        }

        private IEnumerator Action()
        {
            PacketEvent packetEvent = (PacketEvent)Params[0];
            ResponsePayTollFeeResult response = ResponseGame.Create<ResponsePayTollFeeResult>(packetEvent);

            CNetPlayer player = (CNetPlayer)GameController.Instance.GetPlayerByTurn(response.UserId);

            if (player != null)
            {
                player.ShowBalloon(CPlayer.eBaloonType.NONE, force: true);
            }

            // A record is created when either list is non-empty; for example, one receiver and no
            // senders still creates it. When both lists are null or empty, it is skipped.
            if (response.PayRecord != null)
            {
                bool isRecordGreaterThanZero = false;
                if (response.PayRecord.Receiver != null && response.PayRecord.Receiver.Count > 0)
                {
                    isRecordGreaterThanZero = true;
                }

                if (response.PayRecord.Sender != null && response.PayRecord.Sender.Count > 0)
                {
                    isRecordGreaterThanZero = true;
                }

                if (isRecordGreaterThanZero == true)
                    GameController.Instance.CreatePayRecord(response.PayRecord);
            }

            // The one-second wait happens whether or not a record was shown.
            yield return new WaitForSeconds(1);

            finished = true;
        }
    }
}
