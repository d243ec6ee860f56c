/*
 * Performs the land change step of the event as a task. Enter reads a change flag and the land
 * data from Params. When the block exists and its target index is -1, it starts ChangeLand on the
 * CoroutineManager. Every path ends by setting isEnterDone, either at once or after the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityHelper;

using ArrayList		= System.Collections.Generic.List<object>;
using Hashtable		= System.Collections.Generic.Dictionary<string, object>;


namespace dalmeTra.BlueMarbleM.Client
{
    public class CTaskAngelOrDevil : CTask
    {
        public CTaskAngelOrDevil() : base()
        {
        }

        public override void Enter()
        {
            // Params[0] must be a boxed int and Params[1] a ResponseLandChange.LandData. Anything
            // else in the second slot is treated as missing data.
            int ifIsFirstChange				= (int)Params[0];
            var landData						= Params[1] as ResponseLandChange.LandData;

            if (landData != null)
            {
                var blockLand = SingletonGO<LandMGR>.Instance.GetBlock(landData.LandId);

                if (blockLand != null)
                {
                    // Only a target index of -1 starts the land change. For an existing block with
                    // any other index, Enter is marked done at once.
                    if (landData.SpecialAngelAndDevil.TagetBlockIndex == -1)
                    {
                        UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(
                            this.ChangeLand(ifIsFirstChange, landData)
                        );
                    }
                    else
                    {
                        isEnterDone = true;
                    }
                    return;
                }
            }
            isEnterDone = true;
        }

        IEnumerator ChangeLand(int isFirstChange, ResponseLandChange.LandData landData)
        {
            // Waiting one frame means isEnterDone is never set during Enter on this path.
            yield return null;

            // The land is changed only when the flag is 1; Enter is finished either way.
            if (isFirstChange == 1)
            {
                SingletonGO<LandMGR>.Instance.ChangeLand(landData.LandId, landData.BlockIdx, true, true, false);
            }
            isEnterDone = true;
        }

        IEnumerator Action(ResponseLandChange.LandData landData, CBlock block)
        {
            if (landData.SpecialAngelAndDevil.TagetBlockIndex != -1)
            {

            }

            yield return null;
        }
    }
}
