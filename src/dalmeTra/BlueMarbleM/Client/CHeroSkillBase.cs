/*
 * Shared base for hero skill actions that turn server JSON into game state. Enter closes the info
 * UI and clears the PvP land map. Protected helpers let derived actions read the skill, holder and
 * targets (ParseEventData), thin the targets (DeDuplicate_TgtList), and read a player move with
 * its per-land effects (ParseMoveData). Other helpers choose the camera step (IsZoomOutAfterDone)
 * and apply bankruptcy, hero turns, money and gold key cards (ParseUsers). Players are looked up
 * through GameController and blocks through LandMGR.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

using Newtonsoft.Json.Linq;
using UnityHelper;
using ArrayList = System.Collections.Generic.List<object>;
using Hashtable = System.Collections.Generic.Dictionary<string, object>;

namespace dalmeTra.BlueMarbleM.Client
{
	public class CHeroSkillBase : CActionBase
	{
		/// <summary>
		/// Result of ParseEventData. Its numeric fields stay -1 and its player and targets null
		/// when no data is given.
		/// </summary>
		protected struct HeroSkillInfo
		{
			public CNetPlayer curPlayer;
			public int holderId;
			public int skillIdx;
			public int order;
			public int range;
			public List<CTurnObject> allTargets;


			public HeroSkillInfo(CNetPlayer curPlayer, int holderId, int skillIdx, int order, int range, List<CTurnObject> allTargets)
			{
				this.curPlayer = curPlayer;
				this.holderId = holderId;
				this.skillIdx = skillIdx;
				this.order = order;
				this.range = range;
				this.allTargets = allTargets;
			}
		}

		/// <summary>
		/// Result of ParseMoveData, describing one player's move and the blocks that received
		/// spawned effects.
		/// </summary>
		protected class MoveInfo
		{
			public enum MOVETYPE
			{
				WALK,
				TELEPORT,
				VEHICLE
			}

			public CNetPlayer tgtPlayer;
			public CBlock startBlock;
			public CBlock destBlock;
			public MOVETYPE moveType;
			public List<CBlock> effectBlockList;
			public bool isUserPlayer;
			public int afterPos;
			/// <summary>
			/// destBlock and afterPos keep their defaults, null and 0, until ParseMoveData sets
			/// them.
			/// </summary>
			public MoveInfo()
			{
				this.tgtPlayer = null;
				this.startBlock = null;
				this.moveType = MOVETYPE.WALK;
				effectBlockList = new List<CBlock>();
				isUserPlayer = false;
			}

		}

		public CHeroSkillBase()
			: base()
		{

		}

		public override void Enter()
		{
			base.Enter();

			GameController.Instance.CloseInfoUI();

			// Each skill entry starts with an empty PvPLandsDic.
			SingletonGO<LandMGR>.Instance.PvPLandsDic.Clear();
		}

		protected HeroSkillInfo ParseEventData(IDictionary<string, JToken> data)
		{
			// Every key is optional and a missing key keeps its default below. Null data returns
			// all -1 with no target list.
			var retValue = new HeroSkillInfo(null, -1, -1, -1, -1, null);
			if (data == null)
			{
				return retValue;
			}

			int cur_index = -1;
			long cur_user_id = 0;
			int holder_id = -1;
			int order = 0;
			int range = 0;
			List<CTurnObject> lands = null;
			List<CTurnObject> users = null;
			if (data.ContainsKey("Id"))
			{
				cur_index = Convert.ToInt32(data["Id"]);
			}

			if (data.ContainsKey("Lands"))
			{
				TryParseOwners((IList)data["Lands"], out lands, EventMGR.eEventOwnerType.LAND);
			}
			if (data.ContainsKey("Users"))
			{
				TryParseOwners((IList)data["Users"], out users, EventMGR.eEventOwnerType.USER);
			}
			if (data.ContainsKey("CurrentUser"))
			{
				cur_user_id = (long)data["CurrentUser"];
			}
			if (data.ContainsKey("HolderId"))
			{
				holder_id = Convert.ToInt32(data["HolderId"]);
			}

			if (data.ContainsKey("Order"))
			{
				order = Convert.ToInt32(data["Order"]);
			}

			if (data.ContainsKey("Range"))
			{
				range = Convert.ToInt32(data["Range"]);
			}

			CPlayer cur_user = null;
			// A user id of 0 or below leaves curPlayer null.
			if (cur_user_id > 0)
			{
				GameController game_ctrl = GameController.Instance;
				cur_user = game_ctrl.GetPlayerByTurn(cur_user_id);
			}

			int skill_index = cur_index;
			// Lands come before users. For example, Lands with Ids 12 and 20 and one user give
			// targets block 12, block 20, then that player.
			List<CTurnObject> allTargets = new List<CTurnObject>();
			if (lands != null)
			{
				allTargets.AddRange(lands);
			}

			if (users != null)
			{
				allTargets.AddRange(users);
			}

			// cur_user is cast to CNetPlayer, so any player found must be of that type.
			retValue = new HeroSkillInfo((CNetPlayer)cur_user, holder_id, skill_index, order, range, allTargets);
			return retValue;
		}

		private void TryParseOwners(IList dataOwners, out List<CTurnObject> owners, EventMGR.eEventOwnerType type)
		{
			// Null entries are skipped. A land entry without Id is looked up with -1, and whatever
			// GetLandByBoardCoord returns is added. A user entry without Id adds nothing.
			owners = new List<CTurnObject>();
			for (int i = 0; i < dataOwners.Count; i++)
			{
				if (dataOwners[i] == null)
					continue;

				IDictionary<string, JToken> data = (IDictionary<string, JToken>)dataOwners[i];
				if (type == EventMGR.eEventOwnerType.LAND)
				{
					int land_index = -1;
					if (data.ContainsKey("Id"))
					{
						land_index = Convert.ToInt32(data["Id"]);
					}

					CTurnObject land = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(land_index); // Hero 타겟위치는 BoardCoord로 찾음
					owners.Add(land);
				}
				else if (type == EventMGR.eEventOwnerType.USER && data.ContainsKey("Id"))
				{
					long owner_id = (long)data["Id"];
					CTurnObject curUser = GameController.Instance.GetPlayerByTurn(owner_id);
					owners.Add(curUser);
				}
			}
		}

		/// <summary>
		/// Keeps the first target for each SlotId in input order, so slot ids 4, 7, 4 give 4, 7.
		/// The search is linear per item, so cost grows with the square of the count.
		/// </summary>
		protected List<CTurnObject> DeDuplicate_TgtList(List<CTurnObject> allTargets)
		{
			List<CTurnObject> tgtList = new List<CTurnObject>();
			//출력타겟에서 중복타겟들은 삭제.
			for (int i = 0; i < allTargets.Count; ++i)
			{
				CTurnObject find_item = tgtList.Find((item) => { return item.SlotId == allTargets[i].SlotId; });
				if (find_item == null)
				{
					tgtList.Add(allTargets[i]);
				}
			}

			return tgtList;
		}

		protected MoveInfo ParseMoveData(IDictionary<string, JToken> moveData)
		{
			if (moveData == null)
			{
				return null;
			}

			MoveInfo moveInfo = new MoveInfo();

			long tgt_id = (long)moveData["UserId"];
			int move_cnt = Convert.ToInt32(moveData["Step"]);
			int afterPos = Convert.ToInt32(moveData["AfterPos"]);
			int walk_vehicle = Convert.ToInt32(moveData["WithStep"]); //0 means teleport, 1 means walk, 2 or more means vehicle
			int is_vehicle = Convert.ToInt32(moveData["WithVehicle"]);

			moveInfo.afterPos = afterPos;
			moveInfo.tgtPlayer = (CNetPlayer)GameController.Instance.GetPlayerByTurn(tgt_id);
			// An AfterPos of -1 leaves PastLandPosIndex unchanged; any other value is written to
			// the target player.
			if (afterPos != -1)
			{
				moveInfo.tgtPlayer.PastLandPosIndex = afterPos;
			}
			moveInfo.isUserPlayer = (tgt_id == SingletonGO<UserAccount>.Instance.UserInfo.UserId);
			moveInfo.startBlock = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(moveInfo.tgtPlayer);
			// The destination is Step blocks on from the block the player is on now.
			moveInfo.destBlock = SingletonGO<LandMGR>.Instance.GetLandByDistanceFromLand(moveInfo.startBlock, move_cnt);

			Debug.LogWarningFormat("<color=cyan>CHeroSkillBase.ParseMoveData() : Dest Block ==> {0}</color>", moveInfo.destBlock);

			if (walk_vehicle >= 2)//vehicle move
			{
				moveInfo.moveType = MoveInfo.MOVETYPE.VEHICLE;
			}
			else
			{
				moveInfo.moveType = (walk_vehicle == 0) ? MoveInfo.MOVETYPE.TELEPORT : MoveInfo.MOVETYPE.WALK;
			}

			//move effect parse
			moveInfo.effectBlockList = new List<CBlock>();
			// Each land whose LandId resolves to a block is added to effectBlockList, even when
			// none of its effects has an asset. Unresolved lands are skipped along with their
			// effects.
			if (moveData.ContainsKey("Lands"))
			{
				IList land_list = (IList)moveData["Lands"];
				for (int i = 0; i < land_list.Count; i++)
				{
					IDictionary<string, JToken> land_info = (IDictionary<string, JToken>)land_list[i];
					int boardCoord = Convert.ToInt32(land_info["LandId"]);
					CBlock affectBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(boardCoord);
					if (affectBlock == null)
					{
						continue;
					}

					IList effect_list = (IList)land_info["Effects"];
					for (int j = 0; j < effect_list.Count; j++)
					{
						IDictionary<string, JToken> effect = (IDictionary<string, JToken>)effect_list[j];
						int effect_kind = Convert.ToInt32(effect["Kind"]);
						string effect_asset_name = Global.GetFxAssetNameFromEffectKind(effect_kind);

						// Effect kinds without an asset name spawn nothing.
						if (!String.IsNullOrEmpty(effect_asset_name))
						{	
							var assetName = Utility.CombinePath("effect", effect_asset_name);
							// Each effect is spawned under the block's transform and recorded in
							// its attachEffectList together with the sound chosen below.
							var effect_object = PoolManager.Spawn(assetName, effect_asset_name, affectBlock.transform, false, 1, PoolManager.PoolMode.Once);
							
							CBlock.AttachEffectInfo effect_info = new CBlock.AttachEffectInfo();

							effect_info.obj = effect_object;
							// Only the salary effect gets a sound, as an effect sound; all others
							// get an empty id typed as voice.
							effect_info.soundId = (effect_asset_name == "Fx_18_Support_money") ? "Salary_Get" : String.Empty;
							effect_info.soundType = (effect_info.soundId == "Salary_Get") ? SoundInfoData.SoundType.FX : SoundInfoData.SoundType.VOICE;
							affectBlock.attachEffectList.Add(effect_info);
						}
					}

					moveInfo.effectBlockList.Add(affectBlock);
				}
			}
			
			return moveInfo;
		}

		protected bool IsZoomOutAfterDone(CBlock destBlock)
		{
			// Defaults to true, and a null block returns true. Only a type 5 block whose
			// BlockEventObject holds an event index other than -1 returns false.
			bool retValue = true;
			if (destBlock == null)
			{
				return retValue;
			}
			BlockInfo block_info = destBlock.GetBaseInfo();
			BlockEventObject eventObj = destBlock.GetComponent<BlockEventObject>();

			if (block_info.Type == 5 && eventObj != null && eventObj.EventIdx != -1)
			{
				retValue = false;
			}

			return retValue;
		}

		protected void ParseUsers(IList datas)
		{
			// PointChange is set by the first user with Money and is not reset in the loop. The
			// rank refresh therefore runs for that user and for every later one in the list.
			bool PointChange = false;
			for (int i = 0; i < datas.Count; i++)
			{
				IDictionary<string, JToken> user_data = (IDictionary<string, JToken>)datas[i];
				long userId = (long)user_data["Id"];
				var player = GameController.Instance.GetPlayerByTurn(userId);
				// Ids with no player in the game are skipped.
				if (player == null)
				{
					continue;
				}

				if (user_data.ContainsKey("Bankrupt"))
				{
					int is_bankrupt = Convert.ToInt32(user_data["Bankrupt"]);
					if (is_bankrupt == 1) //요녀석 파산이다!
					{
						player.HudInstance.SetBankruptcy();
						player.gameObject.SetActive(false);
						

						// The exit prompt, point update and bankruptcy voice apply only when the
						// bankrupt player is the local user's. The prompt also needs a running
						// game with more than two players.
						if (((CNetPlayer)player).IsUserPlayer == true)
						{
							var GameService = GameController.Instance;
							if(GameService != null && !GameService.IsGameEnd)
							{
								if (GameService.PlayerCount > 2)
								{
									SingletonGO<AppMGR>.Instance.ShowExitInVersusMode();
								}
							}
							//점수 갱신
							if (user_data.ContainsKey("GetPoint"))
							{
								int res = Convert.ToInt32(user_data["GetPoint"]);
								GameService.MinusPoint = res;
							}
							//파산 음성
							UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Bankruptcy1", SoundInfoData.SoundType.VOICE);
						}
					}
				}

				if (user_data.ContainsKey("Hero"))
				{
					int hero_turn = 0;
					IDictionary<string, JToken> heroInfo = (IDictionary<string, JToken>)user_data["Hero"];
					// The turn count is read from leftTurn, or from lifeTurn when leftTurn is
					// absent.
					if (heroInfo.ContainsKey("leftTurn"))
					{
						hero_turn = Convert.ToInt32(heroInfo["leftTurn"]);
					}
					else if (heroInfo.ContainsKey("lifeTurn"))
					{
						hero_turn = Convert.ToInt32(heroInfo["lifeTurn"]);
					}

					if (hero_turn <= 0) //독물로 강제 영웅해제 및 턴종료했는데 쿨타임시간이 0일때 새로들어옴.
					{
						player.CancelPolymorph();
					}
					else
					{
						player.showHeroTurn(hero_turn);
					}
				}

                if (user_data.ContainsKey("Money"))
                {
                    long money = (long)user_data["Money"];
                    player.SetMoney(money);
                    PointChange = true;
                }
					
				// UpdateCards gets the card ids in array order; an empty array gives an empty
				// list.
				if (user_data.ContainsKey("GoldKey"))
				{
					IList card_list = (IList)user_data["GoldKey"];
					List<int> cards = new List<int>();
					if(card_list.Count > 0)
					{
						for(int j=0; j<card_list.Count; j++)
						{
							int card_info = Convert.ToInt32(card_list[j]);
							cards.Add(card_info);
						}
					}
					player.UI3d.UpdateCards(cards);
				}

                if (PointChange)
                {
                    GameController.Instance.RefreshPlayersRankByAssets();
                }
			}
		}

		
	}
}
