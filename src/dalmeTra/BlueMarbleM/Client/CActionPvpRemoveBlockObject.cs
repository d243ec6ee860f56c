/*
 * Removes a board object's effect when the server reports the object gone. Update reads LandId and
 * ObjectType from the packet's Param dictionary. For a wall obstacle, it recycles the
 * "fx_obstacle_wall" child under that land's block. Other object types are read but not acted on,
 * and the action ends in the same frame.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class CActionPvpRemoveBlockObject : CActionBase
    {
        public CActionPvpRemoveBlockObject()
        {
            this.Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        // Use this for initialization
        override public void Enter()
        {
            
        }

        // Update is called once per frame
        override public bool Update(float deltaTime)
        {
            PacketEvent packetEvent = (PacketEvent)Params[0];

            IDictionary<string, Newtonsoft.Json.Linq.JToken> _param = packetEvent.Param;
            Int32 LandId = Convert.ToInt32(_param["LandId"]);
            // Read as Int64 so it can be compared with the Wall value of eObstacle cast to Int64.
            Int64 ObjectType = (Int64)_param["ObjectType"];

         
            CBlock targetBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(LandId);

            if( ObjectType == (Int64)Global.eObstacle.Wall )
            {
                GameObject effectGo = ComUtils.GetGameObjectInChildren(targetBlock.gameObject, "fx_obstacle_wall");

                // If the block has no such child, nothing happens.
                if( effectGo != null )
                {
                    effectGo.Recycle();
                }
            }

            return true;
        }
    }
}
