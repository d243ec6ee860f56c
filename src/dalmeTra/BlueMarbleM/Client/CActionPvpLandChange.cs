/*
 * Applies a server list of board tile changes. For each changed tile it runs one coroutine on
 * ActionMGR, chosen by the tile's current event type: gold monkey, angel or devil, hero statue, or
 * a plain land change. The coroutines share actionCount and finished. Each one increments the
 * count before its first yield and decrements it when done, and finished becomes true when the
 * count returns to zero. StartCoroutine runs each coroutine up to its first yield immediately, so
 * directChange is already set when Enter checks it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
	/// <summary>
	/// 이벤트에 의한 타일 변경
	/// </summary>
	//   ※ Http PacketEvent, ResponseLandChange는 이벤트 핸들러(MultInGame::OnLandChange)에 의해 발생
	//   ※ Command는 "804011"로 PacketEvent에서 처리됨
	public sealed class CActionPvpLandChange : CActionBase
	{
		#region Id Field
		/// <summary>
		/// True when every started tile coroutine has ended. IncreaseActionCount clears it and
		/// DecreaseActionCount sets it.
		/// </summary>
		private bool finished = false;
		/// <summary>
		/// Set when a tile was changed directly. It keeps Update returning false until
		/// WaitChangeLand clears it.
		/// </summary>
		private bool directChange = false;
		/// <summary>
		/// Number of tile coroutines still running, shared by all the coroutines this action
		/// started.
		/// </summary>
		private int actionCount = 0;
		#endregion

		#region Constructor
		public CActionPvpLandChange() : base()
		{
			Command = GlobalDefine.Net.Command.Server.Play.LandChange;
			Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
		}
        #endregion

        #region Public Method
        public override void Enter()
		{
			finished = false;

			PacketEvent packetEvent = (PacketEvent)Params[0];
			ResponseLandChange response = ResponseGame.Create<ResponseLandChange>(packetEvent);

			if (response.LandChange != null && response.LandChange.Count > 0)
			{
				for (int index = 0; index < response.LandChange.Count; ++index)
				{
					ResponseLandChange.LandData landData = response.LandChange[index];
					// Null entries and unknown land ids are skipped and never touch the count.
					if (landData == null)
						continue;

					CBlock landBlock = SingletonGO<LandMGR>.Instance.GetBlock(landData.LandId);
					if (landBlock == null)
						continue;

					// The block's type before the change picks the animation, and each branch
					// starts its coroutine immediately.
					if (landBlock.BlockType(GlobalDefine.ResBlock.Event.TYPE_GOLD_MONKEY))
					{
						SingletonGO<ActionMGR>.Instance.StartCoroutine(ActionGoldMonkey(landData, landBlock));
					}
					else if (landBlock.BlockType(GlobalDefine.ResBlock.Event.TYPE_ANGEL_DEVIL))
					{
						SingletonGO<ActionMGR>.Instance.StartCoroutine(ActionAngelOrDevil(landData, landBlock));
					}
					else if (landBlock.BlockType(GlobalDefine.ResBlock.Event.TYPE_HERO_STATUE))
					{
						SingletonGO<ActionMGR>.Instance.StartCoroutine(ActionHeroStatue(landData, landBlock));
					}
                    else
					{
						SingletonGO<ActionMGR>.Instance.StartCoroutine(ActionChangeLand(landData, landBlock));
					}
				}

				// 서버로부터 다음 지역 데이터가 수신되지 않았을 경우에 대한 대비책
				if (directChange == true)
				{
					// Example: an angel or devil tile with no target and a Passed value other than
					// 1 calls ChangeLand directly and sets directChange. The action then stays
					// unfinished for another 1.5 seconds even though its count is already back to
					// zero.
					SingletonGO<ActionMGR>.Instance.StartCoroutine(WaitChangeLand(1.5f));
				}
			}
			else
			{
				finished = true;
			}
		}

		public override bool Update(float deltaTime)
		{
			// Both conditions must hold: all tile coroutines are done and no direct-change delay
			// is pending.
			return finished && !directChange;
		}
		#endregion

		#region Private Method
		// 천사(=저주,=악마)에 의한 타일 변경 경우
		private IEnumerator ActionAngelOrDevil(ResponseLandChange.LandData landData, CBlock landBlock)
		{
			// These early exits happen before IncreaseActionCount, so they leave the count
			// untouched.
			if (landData == null)
				yield break;

			if (landBlock == null)
				yield break;

			IncreaseActionCount();

			// A target index of -1 means there is no target tile, and the change is applied at
			// once with no camera move or effects.
			if (landData.SpecialAngelAndDevil.TagetBlockIndex != -1)
			{
				// 특정 타일들 목표 이펙트
				CBlock targetBlock = SingletonGO<LandMGR>.Instance.GetBlock(landData.SpecialAngelAndDevil.TagetBlockIndex);
				if (Config.GetIsZoom() == true)
				{
					float followTime = 2.5f;
					// A block with IsAttachBlock set adds 2 seconds to the camera follow. This
					// covers the extra 2- and 1-second waits around the crash effect below.
					if (targetBlock.IsAttachBlock == true)
						followTime += 2f;

					SingletonGO<CamMGR>.Instance.FollowEvent(targetBlock.gameObject, followTime);
					yield return new WaitForSeconds(0.5f);
				}

				// The marker effect at the target depends on the mode the tile had before the
				// change. Other modes show no marker.
				if (landData.SpecialAngelAndDevil.PrevMode == ResponseLandChange.BlockMode.ANGEL)
				{
					string assetName = "board_obj_angel_target_fbx";
					string bundlePath = UnityHelper.Utility.CombinePath("blockobject", assetName);
					GameObject go = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(bundlePath, assetName, targetBlock.transform);
					go.ResetLocalTransform();
					go.Recycle(3f);
				}
				else if (landData.SpecialAngelAndDevil.PrevMode == ResponseLandChange.BlockMode.DEVIL)
				{
					string assetName = "board_obj_devil_target_fbx";
					string bundlePath = UnityHelper.Utility.CombinePath("blockobject", assetName);
					GameObject go = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(bundlePath, assetName, targetBlock.transform);
					go.ResetLocalTransform();
					go.Recycle(3f);
				}

				yield return new WaitForSeconds(1.2f);

				// 천사 혹은 악마 이펙트
				if (landBlock.BlockEventObject != null)
				{
					// One effect is spawned at the target tile for each event object that names a
					// target effect. Objects with an empty name are skipped.
					for (int i = 0; i < landBlock.BlockEventObject.EventObjectCount; i++)
					{
						BlockEventObject.EventObject eventObject = landBlock.BlockEventObject.GetEventObject(i);
						if (eventObject == null)
							continue;

						string assetName = eventObject.TargetEffectName;
						if (string.IsNullOrEmpty(assetName) == false)
						{
							string bundlePath = UnityHelper.Utility.CombinePath("effect", assetName);
							GameObject effect = InGamePoolManager.Spawn(bundlePath, assetName, assetName, InGamePoolManager.ObjType.InGameObj);
							if (effect != null)
							{
								effect.transform.position = targetBlock.transform.position;
								InGamePoolManager.Recycle(effect, 3f);
							}
						}
					}
				}

				// 수호권
				if (targetBlock.IsAttachBlock == true)
				{
					yield return new WaitForSeconds(2f);

					string fxAssetName = "fx_defense_crash";
					string assetBundleName = UnityHelper.Utility.CombinePath("effect", fxAssetName);
					GameObject effect = InGamePoolManager.Spawn(assetBundleName, fxAssetName, fxAssetName, InGamePoolManager.ObjType.InGameObj);
					if (effect != null)
					{
						effect.transform.position = targetBlock.transform.position;
						InGamePoolManager.Recycle(effect, 3f);
					}

					yield return new WaitForSeconds(1f);
				}

				yield return new WaitForSeconds(0.1f);

				// 현 타일 -> 다른 타일 이동 연출
				IEnumerator coroutine = GameController.Instance.CameraFollowChangeLand(landData.LandId, landData.BlockIdx, landBlock.gameObject, 2f);
				// The camera move and tile swap are queued as an Immediate CActionCoroutine. This
				// coroutine decrements the count without waiting for that move to end.
				SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionCoroutine), null, null, null, ActionQueueType.Immediate, coroutine);
			}
			else
			{
				// A Passed value of 1 queues the change on LandMGR by slot id. Any other value
				// changes the land at once and sets directChange.
				if (landData.SpecialAngelAndDevil.Passed == 1)
				{
					SingletonGO<LandMGR>.Instance.AddLandChange(landBlock.SlotId, landData.BlockIdx);
				}
				else
				{
					directChange = true;
					SingletonGO<LandMGR>.Instance.ChangeLand(landData.LandId, landData.BlockIdx);
				}
			}

			DecreaseActionCount();
		}

		// 골든 몽키에 의한 타일 변경 경우
		private IEnumerator ActionGoldMonkey(ResponseLandChange.LandData landData, CBlock landBlock)
		{
			if (landData == null)
				yield break;

			if (landBlock == null)
				yield break;

			IncreaseActionCount();

			#region 건물 추가
			// Players standing on the tile are hidden while the building is swapped, and shown
			// again 1.5 seconds after ChangeBlock.
			List<CPlayer> players = landBlock.PlayersOnTheLandBlock;
			if (players != null)
			{
				for (int z = 0; z < players.Count; ++z)
				{
					// 건물 변경 연출 동안 숨긴 뒤 완료 후 Visible = true로 변경.
					players[z].Visible = false;
				}
			}

			if (Config.GetIsZoom() == true)
			{
				SingletonGO<CamMGR>.Instance.FollowEvent(landBlock.gameObject, 2.5f);
				yield return new WaitForSeconds(0.5f);
			}

			CPlayer owner = GameController.Instance.GetPlayerByTurn(landData.OwnerId);

			SingletonGO<LandMGR>.Instance.ChangeBlock(owner, landBlock, landData.SpecialGoldMonkey.Level, landData.SpecialGoldMonkey.TollUp, GlobalDefine.ResBlock.Event.TYPE_GOLD_MONKEY);
			yield return new WaitForSeconds(1.5f);

			if (players != null)
			{
				for (int z = 0; z < players.Count; ++z)
				{
					players[z].Visible = true;
				}
			}
			yield return new WaitForSeconds(0.5f);
            #endregion

            DecreaseActionCount();
        }

        // 전당 영웅에 의한 타일 변경 경우
        private IEnumerator ActionHeroStatue(ResponseLandChange.LandData landData, CBlock landBlock)
		{
			if (landData == null)
				yield break;

			if (landBlock == null)
				yield break;

			IncreaseActionCount();

			if (Config.GetIsZoom() == true)
			{
				float followTime = 2.5f;
				SingletonGO<CamMGR>.Instance.FollowEvent(landBlock.gameObject, followTime);
				yield return new WaitForSeconds(0.5f);
			}

			// 전당 랜드 추가
			int blockIdx = landData.BlockIdx;

			// The land change is applied first, and the statue model below is then added as a
			// child of the same block transform.
			SingletonGO<LandMGR>.Instance.ChangeLand(landData.LandId, landData.BlockIdx);

			// 전당 건물 추가
			CResBlockModelInfo blockModelResourceInfo = SingletonGO<TableMGR>.Instance.ResourceBlockModelInfoData.FindFromBlockIndex(blockIdx);
			if (blockModelResourceInfo == null)
			{
				DecreaseActionCount();
				yield break;
			}

			CResObjectAniInfo objectAniInfo = SingletonGO<TableMGR>.Instance.ResourceObjectAniInfoData.FindFromIndex(blockModelResourceInfo.BlockObject);
			if (objectAniInfo == null)
			{
				DecreaseActionCount();
				yield break;
			}

			{
				string assetName = objectAniInfo.ObjectName;
				string bundlePath = UnityHelper.Utility.CombinePath("blockobject", assetName);
				GameObject go = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(bundlePath, assetName, landBlock.transform);
				go.ResetLocalTransform();

				FrontBlockObject frontBlock = go.GetComponentInChildren<FrontBlockObject>();
				if (frontBlock != null)
				{
					frontBlock.Initialize(landBlock);
				}

				LandBlockObjectHeroStatue heroStatue = go.GetComponentInChildren<LandBlockObjectHeroStatue>();
				if (heroStatue != null)
				{
					heroStatue.landBlock = landBlock;
				}
				
				go.SetLocalRotation(new Vector3(0, 180, 0));
			}

			DecreaseActionCount();
		} // CActionPvpLandChange::ActionHeroStatue()

		/// <summary>
		/// 타일에 도착 시 주사위 결과에 의한 타일 변경 경우
		//  @ 이동 종료를 연출에 맡기지 않고 타일로 도착할 때 판정하도록 수정
		/// </summary>
		/// <returns></returns>
		private IEnumerator ActionChangeLand(ResponseLandChange.LandData landData, CBlock landBlock)
		{
			if (landData == null)
				yield break;

			if (landBlock == null)
				yield break;

			IncreaseActionCount();

			bool isOwnerChange = false;
			// An OwnerId of 0 or less never counts as a change of owner. With a positive id, a
			// null owner or one that is not a CNetPlayer counts as a change of owner.
			CNetPlayer currentOwner = landBlock.Owner as CNetPlayer;
			if (landData.OwnerId > 0 && (currentOwner == null || currentOwner.UID != landData.OwnerId))
			{
				isOwnerChange = true;
			}

			// Whether the block is of TYPE_CHANGE is passed to ChangeLand as its move flag.
			bool isMove = landBlock.BlockType(GlobalDefine.ResBlock.Event.TYPE_CHANGE);

			// 랜드 변경(OwnerId가 0으로 올 경우에도 Land.UpdateFlag 갱신을 하지 않는다.)
			SingletonGO<LandMGR>.Instance.ChangeLand(landData.LandId, landData.BlockIdx, isMove, isOwnerChange);
			yield return new WaitForSeconds(1.5f);

			DecreaseActionCount();
		}

		private IEnumerator WaitChangeLand(float delay)
		{
			yield return new WaitForSeconds(delay);
			directChange = false;
		}

		// 이벤트 타일에 의해 여러 타일이 변경될 때 일시정지 메세지가 중복 출력되는 버그 수정
		// 발생 구간 1. CActionPvpLandChange::ActionAngelOrDevil() -> GameController::CameraFollowChangeLand()
		// 발생 구간 2. CActionPvpLandChange::ActionGoldMonkey()
		private void IncreaseActionCount()
		{
			// Resetting finished is needed because a coroutine that ends without yielding can drop
			// the count to zero and set finished before the next tile's coroutine starts.
			++actionCount;
			finished = false;
		}

		private void DecreaseActionCount()
		{
			// Example: three tiles give a count of 3, and finished turns true only on the third
			// decrement. A count below zero also counts as done.
			if (--actionCount <= 0)
			{
				finished = true;
			}
		}
		#endregion // Private Method
	}
}
