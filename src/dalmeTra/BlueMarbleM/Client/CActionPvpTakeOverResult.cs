/*
 * Shows the payment result of a take-over. Enter starts a coroutine on ActionMGR, and Update
 * returns false until the coroutine sets finished, so the ordered queue waits for it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace dalmeTra.BlueMarbleM.Client
{
    public class CActionPvpTakeOverResult : CActionBase
    {
        private bool finished;

        public CActionPvpTakeOverResult()
        {
            Command = H_SERVERPACKET.VA_TAKEOVER_RESULT_S2AC;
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
            IDictionary<string, Newtonsoft.Json.Linq.JToken> _param = packetEvent.Param;

            // Without PayRecord, finished is set at once with no pause. With it, the record is
            // built from the whole Param dictionary, and the action holds for 1.5 seconds.
            if (_param.ContainsKey("PayRecord"))
            {
                GameController.Instance.CreatePayRecord(packetEvent.Param);
                yield return new WaitForSeconds(1.5f);
            }
            finished = true;
        }
    }
}
