using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityHelper;
using UnityHelper.AssetBundles;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using static dalmeTra.BlueMarbleM.Client.Global;

public class CNetPlayer : CPlayer
{
	public bool bMoved;

	public CBlock LastVisitLand;

	public int PastLandPosIndex = -1;

	public bool IsUserPlayer;

	public long SalaryMoney;

	public int EnergyStepForPacket = -1;

	#region Field

	CNetPlayerInfo m_NetPlayerInfo = null;

	/// <summary>
	/// 이벤트가 아직 발생하지 않았지만, UI팝업이 어차피 뜰건데 못 띄우고 그 녀석을 여기에 담아둔다.
	/// </summary>
	List<GameObject> PopupReserved;

	/// <summary>
	/// 방문 이벤트가 있지만(ActionMove), 아직 서버로부터 정확한 위치 / Action 정보를 전달받지 않은 상태이다.
	/// 내(나)캐릭터가 아직 내 식구들에게 위치 Sync를 전부 맞쳐주지 않았을 경우 이 필드가 계속 false가 되고, Update에서 이 캐릭이 이동 후 멈추지 않는다.
	/// 이상태에서 방문 이벤트를 시작하기는 모호하다. 왜냐하면 무슨 이벤트가 일어날지 아직 모른다.
	/// 하지만 CActionPlayerArrivedMove 이벤트에서 현재 Action이 Move이며 여전히 달리고 있을 경우 다음 이벤트로 넘기지 않고 멈추고 있기 때문에
	/// 그에 대한 대책이 완료되어 있는 상태이다. 겹쳐 정의 해두었으므로 Field에서 지우면 안된다.
	/// </summary>
	public bool bCanDoVisitAction;

	#endregion
	#region Property

	public override bool IsActionCompleted
	{
		get { return base.IsActionCompleted; }
	}

	/// <summary>
	///  이 CNetPlayer에 설정 된 Player정보(주사위 던지기 이전에 미리 지정된 정보이기 때문에 순서에 유의해서 사용할 것.)
	/// </summary>
	public CNetPlayerInfo NetPlayerInfo
	{
		get { return this.m_NetPlayerInfo; }
		set { this.m_NetPlayerInfo = value; }
	}

	#endregion

	#region Method

	/// <summary>
	/// 나의 턴일 때 이동 컨트롤러를 이용해 이동하였을 때 불러 주는 함수이다.
	/// </summary>
	/// <param name="_visit">방문할 블록</param>
	public void Move(CBlock _visit = null)
	{
		this.bMoved = true;
		this.LastVisitLand = _visit;
	}

	/// <summary>
	/// 방문이벤트를 가질 수 있으니 미리 페킷이 왔을 경우, 서버에 동기화된 위치로 빠르게 퇴장 시켜준다.
	/// </summary>
	/// <param name="_dest"></param>
	public void DoVisitActionReserved(CBlock _dest)
	{
		this.bCanDoVisitAction = true;
		this.LastVisitLand = _dest;
	}
	public override void ResetForStartTurn()
	{
		base.ResetForStartTurn();

		this.bCanDoVisitAction = false;
		this.bMoved = false;
		this.LastVisitLand = null;

		if (this.HudInstance != null) this.HudInstance.DisableTouchPlayerBars();
	}

	public void SetPosByPacket()
	{
		if (this.PastLandPosIndex != -1)
		{
			var land = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(this.PastLandPosIndex);
			if (land != null)
			{
				this.LocateOnLand(land);
				this.LastVisitLand = land;
			}
			this.PastLandPosIndex = -1;
		}
	}

	/// <summary>
	/// Update 후 캐릭터의 State에서 접근해 설정됨.
	/// </summary>
	public void SetEnergyStepByPacket()
	{
		if (this.EnergyStepForPacket != -1)
		{
			this.StepCountForRefillMana = this.EnergyStepForPacket;
			this.EnergyStepForPacket = -1;
		}
	}

	protected override void Update()
	{
		base.Update();
	}
	#endregion

	#region Fake Popup


	/// <summary>
	/// 아직 실제 턴이 오지 않았지만 애니메이션 딜레이를 주고, 그냥 팝업을 페이크로 띄우려고 할 경우 사용하는 함수이다.
	/// 이벤트만 쌓아두고 팝업을 띄우지 않아 애니메이션이 불일치해지는 에러를 고치기 위해 제작되었다.
	/// 사실,, 정정하면 더 나은 판단일 수도 있으나(이벤트 큐에 들어온 순서에 맞춰 처리되어야 하므로)
	/// 이벤트 시나리오를 수정하지 않는대로 배포/디버깅해 빠른 수정이 필요하므로 임시조치한다.
	/// </summary>
	/// <param name="_popup">텍스트만 주입된 팝업 프리팹</param>
	public void ReservePopup(GameObject _popup)
	{
		if(_popup == null)
		{
			return;
		}

		if(PopupReserved == null)
		{
			PopupReserved = new List<GameObject>();
		}

		PopupReserved.Add(_popup);
	}

	/// <summary>
	/// 걍 팝업 하나 꺼내서 주는 식임.
	/// </summary>
	/// <returns></returns>
	public GameObject GetPopupReserved()
	{
		if(PopupReserved == null)
		{
			return null;
		}

		if(PopupReserved.Count == 0)
		{
			PopupReserved = null;
			return null;
		}

		GameObject retval = PopupReserved[0];
		PopupReserved.RemoveAt(0);

		return retval;
	}

	#endregion

	public void StartTurn(ResponseTurnStartAction response)
	{
		if (SingletonGO<UserAccount>.Instance.UserInfo.UserId == response.UserId)
		{
			if (SingletonGO<DiceMGR>.Instance.diceBtnUI.gameObject.activeSelf == false)
				SingletonGO<DiceMGR>.Instance.diceBtnUI.gameObject.SetActive(true);

			if (SingletonGO<DiceMGR>.Instance.diceBtnUI.IsInitialized == false)
				SingletonGO<DiceMGR>.Instance.diceBtnUI.Init_OnFirst();

			SingletonGO<DiceMGR>.Instance.diceBtnUI.ReplayStartTurn(this, response);
		}
		else
			SingletonGO<DiceMGR>.Instance.diceBtnUI.StartAction(this);
	}

	public override void MakeDecision(ePlayerDecision type, params object[] param)
	{
		if (IsUserPlayer == true)
			Debug.Log("CNetPlayer.MakeDecision() : \n[Type] = " + type.ToString() +
				"\n[Parameter Count] = " + ((param == null) ? "NOPARAMS" : param.Length.ToString()));

		switch (type)
		{
			case ePlayerDecision.WHAT_TO_DO_TO_START_TURN:
				{
					if(IsUserPlayer == true)
					{
						if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Story)
						{
							var appearTip = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(UI_Story_Tip_Popup));
							if (appearTip != null)
							{
								SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(appearTip, true);
							}
						}

						if (SingletonGO<DiceMGR>.Instance.diceBtnUI.gameObject.activeSelf == false)
							SingletonGO<DiceMGR>.Instance.diceBtnUI.gameObject.SetActive(true);
						if (SingletonGO<DiceMGR>.Instance.diceBtnUI.IsInitialized == false)
							SingletonGO<DiceMGR>.Instance.diceBtnUI.Init_OnFirst();

						SingletonGO<DiceMGR>.Instance.diceBtnUI.Init((int)param[0], (int)param[1], (int)param[2], this);
					}
					else
					{
						SingletonGO<AppMGR>.Instance.AutoSwitch = true;
						SingletonGO<DiceMGR>.Instance.diceBtnUI.StartAction(this);
					}
					break;
				}
			case ePlayerDecision.WHAT_TO_DO_WHEN_CAN_BUY_FOR_LAND:
				{
					if (this.IsUserPlayer == true && GameClient.Instance.ReplayMode == false)
					{
						GameUI_OwnerCard uiOwner = PoolManager.Spawn<GameUI_OwnerCard>("GameUI_OwnerCard");
						if (uiOwner != null)
						{
							CBlock land = (CBlock)param[0];
							List<dalmeTra.BlueMarbleM.Client.CActionPvpReadyToBuyLand.ResponseReadyToBuyLand.BuyData> dataList =
								(List<dalmeTra.BlueMarbleM.Client.CActionPvpReadyToBuyLand.ResponseReadyToBuyLand.BuyData>)param[1];
							int callLine = (int)param[2];
							uiOwner.Init(this, land, dataList, callLine);

							uiOwner.transform.SetParent(GameCommon.m_UiCenter);
							uiOwner.transform.ResetLocalTransform();
							uiOwner.gameObject.SetActive(true);

							uiOwner.UsePoolManager = false;
						}
						else
						{
							uiOwner = (GameUI_OwnerCard)InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "GameUI_OwnerCard");
							if (uiOwner != null)
							{
								CBlock land = (CBlock)param[0];
								List<dalmeTra.BlueMarbleM.Client.CActionPvpReadyToBuyLand.ResponseReadyToBuyLand.BuyData> dataList =
									(List<dalmeTra.BlueMarbleM.Client.CActionPvpReadyToBuyLand.ResponseReadyToBuyLand.BuyData>)param[1];
								int callLine = (int)param[2];
								uiOwner.Init(this, land, dataList, callLine);

								uiOwner.UsePoolManager = true;
							}
						}
					}

					break;
				}
			case ePlayerDecision.WHAT_TO_DO_WHEN_SHOULD_PAY_FOR_LAND:
				{
					if (this.IsUserPlayer == true)
					{
						CBlock Block = param[0] as CBlock;

						if ((int)param[1] > 0)
						{
							int owner= (int)param[2];
							int pay = (int)param[3];
							int owneridx = (int)param[4];

							GameUI_FreePassCard Card = (GameUI_FreePassCard)InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_FreePassCard");
							if (Card != null)
							{
								Card.Init(Block, this, owner, pay, owneridx);
							}
						}
						else
						{
							PacketSend.PayTollFeeAction(Block.GetSlotId(), 0);
						}
					}
						break;
				}
			case ePlayerDecision.WHAT_TO_DO_TO_TAKE_OVER:
				{
					if (this.IsUserPlayer == true)
					{
						CBlock Block = param[0] as CBlock;
						int owner = (int)param[1];
						int pay = (int)param[2];
						SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionTakeOver), new System.Object[] { Block, this, owner, pay });
					}
					break;
				}
			case ePlayerDecision.WHAT_TO_DO_AT_PRISON:
				{
					if (this.IsUserPlayer == true)
					{
						ResponseTurnStartAction response= (ResponseTurnStartAction)param[0];
						PacketEvent _event = (PacketEvent)param[1];
						GameUI_DesertIsland _island = (GameUI_DesertIsland)InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_MuIsland");
						_island.Init(this, response, _event);
					}
					break;
				}
			case ePlayerDecision.WHAT_TO_DO_AT_SPACE_STATION:
				{
					break;
				}
		}
	}

	public void UpdateHeroSkill(int heroIdx, int skillIdx, int order, int range, bool runCharacterAnimation, List<CTurnObject> targets
		, Action<Dictionary<string, int>, CTurnObject, List<CTurnObject>> completeCallBack)
	{
		if (gameObject.activeSelf == false && completeCallBack != null)
		{
			Dictionary<string, int> dicEventParam = new Dictionary<string, int>();
			dicEventParam.Add("eventType", H_EVENT_TYPE.TYPE_SKILL_HERO);
			dicEventParam.Add("eventId", skillIdx);
			completeCallBack(dicEventParam, this, null);
			return;
		}

		if (gameObject.activeSelf == false)
			Visible = true;
		StartCoroutine(coUpdateHeroSkill(heroIdx, skillIdx, order, range, runCharacterAnimation, targets, completeCallBack));
	}

	public void RemoveHeroSkill(int heroIdx, int skillIdx, List<CTurnObject> targets)
	{
		if (IsNPCEvent == true)
			CancelPolymorph();

		HudInstance.HideHeroSkillInfoPop();

		return;
	}

	IEnumerator coUpdateHeroSkill(int heroIdx, int skillIdx, int order, int range, bool runCharacterAnimation, List<CTurnObject> targets, Action<Dictionary<string, int>, CTurnObject, List<CTurnObject>> completeCallBack)
	{
		CCharHeroSkillInfo skillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(skillIdx);

		bool checkState = false;
		if (GameController.Instance.Mode == GameController.GameMode.Story)
		{
			if (order == 0)
				checkState = true;
		}
		else
		{
			if (GO_CharChangeByNPC != null && order == 0)
				checkState = true;
		}

		float delayTime;
		StartSkillUsing(checkState, runCharacterAnimation, out delayTime, range);

		if (skillInfo != null && targets != null)
		{
			for (int i = 0; i < targets.Count; ++i)
			{
				CTurnObject target = targets[i];
				if (target == null)
					continue;

				CResSkillActionInfo ActionInfo = SingletonGO<TableMGR>.Instance.GetResSkillActionInfoByIndex(skillInfo.ActionIdx);
				if (ActionInfo == null)
					continue;
				else if (ActionInfo.TargetEffectName == null)
					continue;
				else if (ActionInfo.TargetEffectName.Length <= order)
					continue;
				string cEffectName = ActionInfo.TargetEffectName[order];
				if (string.IsNullOrEmpty(cEffectName) == false)
				{
					string strPath = Utility.CombinePath("effect", cEffectName);
					GameObject goEffect = PoolManager.Spawn(strPath, cEffectName);
					goEffect.transform.position = target.transform.position + Camera.main.transform.forward * -2f;
					goEffect.Recycle(3f);
				}
			}
		}

		if (order == 0)
		{
			HudInstance.HideHeroSkillInfoPop();
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Empty, heroIdx, ToastType.toast_hero_skill, 2f);
		}

		yield return new WaitForSeconds(delayTime);

#if UNITY_EDITOR
		Debug.LogWarningFormat("<color=green>Update Skill Time => {0}</color>", delayTime);
#endif

		if (completeCallBack != null)
		{
			Dictionary<string, int> dicEventParam = new Dictionary<string, int>();
			dicEventParam.Add("eventType", H_EVENT_TYPE.TYPE_SKILL_HERO);
			dicEventParam.Add("eventId", skillIdx);
			completeCallBack(dicEventParam, this, null);
		}

		yield return null;
	}

	public void StartSkillUsing(bool check, bool runCharacterAnimation, out float delayTime, int range = 0)
	{
		delayTime = (runCharacterAnimation == true) ? 0.5f : 0f;
		if (check == false)
			return;

		if (runCharacterAnimation == true)
		{
			Animation animation = (IsNPCEvent == true) ? GO_CharChangeByNPC.GetComponentInChildren<Animation>() : m_Animation;
			if (animation != null)
			{
				animation.CrossFade("skill");
				animation.PlayQueued("idle");
				delayTime = animation["skill"].length;
			}
		}

		//if runCharacterAnimation == false
		//	=> 파일럿 주사위((오)공중날기, (우)어스퀘이크건, (좌)번개, (일)빙산 던지기)의 경우 캐릭터 애니메이션 재생 없이 이펙트만 보여준다.

		string cEffectName = "fx_oopats_activate";
		string strPath = Utility.CombinePath("effect", cEffectName);
		GameObject goEffect = PoolManager.Spawn(strPath, cEffectName);
		goEffect.transform.position = this.transform.position;
		goEffect.Recycle(2f);

		if (range > 0)
		{
			SingletonGO<LandMGR>.Instance.ShowBlockRange(this, range);
		}

	}

	public void UpdateOoparts(int oopartsIdx, int oopartsSkillIdx, bool runCharacterAnimation, List<CTurnObject> targets, Action<Dictionary<string, int>, CTurnObject, List<CTurnObject>> completeCallBack)
	{
		if (gameObject.activeSelf == false)
			Visible = true;
		StartCoroutine(coUpdatsOopartsSkill(oopartsIdx, oopartsSkillIdx, runCharacterAnimation, targets, completeCallBack));
	}

	public void UpdateCostumes(int costumeIdx, int costumeSkillIdx, bool runCharacterAnimation, List<CTurnObject> targets, Action<Dictionary<string, int>, CTurnObject, List<CTurnObject>> completeCallBack)
	{
		if (gameObject.activeSelf == false)
			Visible = true;
		StartCoroutine(coUpdateCostumeSkill(costumeIdx, costumeSkillIdx, runCharacterAnimation, targets, completeCallBack));
	}

	/// <summary>
	/// 로딩이 끝나면 플레이어의 순서대로 플레이어가 게임에 접속합니다.
	/// </summary>
	/// <param name="orderData"></param>
	/// <param name="playerInfo"></param>
	public void SetupPlayingOrder(ResponseReadyToGo.OrderData orderData, CNetPlayerInfo playerInfo)
	{
		// orderData 는 로딩 시에 플레이어 순서를 정해 서버에 보내주면 서버로부터 순서대로 응답이 옴.
		if (orderData == null)
			return;

		if (playerInfo == null)
			return;

		this.Order = orderData.UserTurn;

		// 우선순위 : 온라인
		if (m_CharPan != null)
			Destroy(m_CharPan);

		// 좌우 2단계 : 캐릭터 판넬 UI
		// 혼용 : 좌우 순서대로
		// PVP : 1 vs 1 / 2 vs 2	=> 좌(0), 우(1), 좌(2), 우(3)
		// PVE : 1 vs 2 / 1 vs 3	=> 좌(0), 우(1), 우(2) / 좌(0), 우(1), 우(2), 우(3)
		string strAssetName = string.Format("character_board{0}_Prefab", (Order - 1));
		m_CharPan = AssetBundleManagerExtensions.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Game, strAssetName);
		if (m_CharPan != null)
		{
			ComUtils.AddComponent<SimplePositionFollow>(m_CharPan);

			m_CharPan.SetActive(true);

			SimplePositionFollow positionFollow = m_CharPan.GetComponent<SimplePositionFollow>();
			if (positionFollow != null)
				positionFollow.Init(gameObject);

			var ringTrans = ComUtils.GetGameObjectInChildren(m_CharPan, "ring");
			if (ringTrans != null)
			{
				var particleRank = ComUtils.AddComponent<ParticleRank>(ringTrans);
				if (particleRank != null)
					particleRank.Init(this);
			}
		}

		this.SalaryMoney = orderData.SalaryMoney;

		// 온라인 / 좌우 2단계 : 이름 / 지갑 / 헌팅 / 보호막 / 몇칸 갔는지 정보 판넬 UI
		if (HudInstance != null)
		{
			HudInstance.m_Level.text = playerInfo.CharLevel.ToString();
		}
	}

	public void SetupGuiPlayerBar()
	{
		int playerIdx = GameController.Instance.GetPlayerBarIdx(this);
		this.Index = playerIdx;

		if (this.HudInstance != null)
		{
			GameObject.Destroy(this.HudInstance.gameObject);
			this.HudInstance = null;
		}

		Transform playerBarRoot = SingletonGO<CamMGR>.Instance.GetPlayerBarRoot(playerIdx);
		GameObject newPlayerBar = CPlayer.CreatePlayerBar(playerIdx, playerBarRoot);
		dalmeTra.BlueMarbleM.Client.UI.playerBar newPlayerBarInst = newPlayerBar.GetComponent<dalmeTra.BlueMarbleM.Client.UI.playerBar>();
		newPlayerBarInst.IsPlayer4 = SingletonGO<CamMGR>.Instance.IsPlayer4(playerIdx);
		newPlayerBarInst.M_CPlayer = this;
		Debug.Log("GameController.SetPlayersBar() : Set player's HUD instance ==> [Player Index] = " + playerIdx);

		this.HudInstance = newPlayerBarInst;
		this.HudInstance.SetTeam(this.TeamValue);
		newPlayerBarInst.transform.parent = playerBarRoot;
		newPlayerBarInst.gameObject.SetActive(false);
		newPlayerBarInst.setIndex((this.Order - 1), this);

		PlayerUI3d ui3d = newPlayerBar.gameObject.AddComponent<PlayerUI3d>();
		ui3d.Init(this, GameController.Instance.PlayerCount, true);

		this.UI3d = ui3d;
	}

	IEnumerator coUpdatsOopartsSkill(int oopartsIdx, int oopartsSkillIdx, bool runCharacterAnimation, List<CTurnObject> targets, Action<Dictionary<string, int>, CTurnObject, List<CTurnObject>> completeCallBack)
	{
		CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartsIdx, true);
		if (oopartsInfo == null)
			yield break;
		CCharOopartsSkillInfo oopartsSkillInfo = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(oopartsSkillIdx);
		CCharOopartsGrowupInfo charOopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfo.grade);

		if (oopartsInfo.Skill == null)
			yield break;
		else if (oopartsInfo.Skill.Length <= 1)
			yield break;

		bool checkState = ((oopartsInfo.Skill[1] != -1) ? true : false);
		float delayTime;
		StartSkillUsing(checkState, runCharacterAnimation, out delayTime, 0);

		if (oopartsInfo != null && oopartsSkillInfo != null)
			DisplayOopartsSkillNoticePopup(oopartsInfo, oopartsSkillInfo, charOopartsGrowupInfo);

		yield return new WaitForSeconds(delayTime);

		if (completeCallBack != null)
		{
			Dictionary<string, int> dicEventParam = new Dictionary<string, int>();
			dicEventParam.Add("eventType", H_EVENT_TYPE.TYPE_SKILL_OOPART);
			dicEventParam.Add("eventId", oopartsSkillIdx);
			completeCallBack(dicEventParam, null, null);
		}

		// 부품 스킬 관련 이펙트 보여주기...
		// 통행료 스킬(뱅킹 : 주식투자(주식시장 상한가 배수 +20%))의 경우 targets이 필요...
		if (oopartsSkillInfo != null)
		{
			if (oopartsSkillInfo.ActionIdx != H_SKILL_ACTION.ACT_ENEMY_DICE_ONE_USE_TURN)
				PostEventIncreaseTollFromOopartsSkill(oopartsSkillInfo, targets);
		}

		yield return null;
	}

	void DisplayOopartsSkillNoticePopup(CCharOopartsInfo oopartsInfo, CCharOopartsSkillInfo oopartsSkillInfo, CCharOopartsGrowupInfo charOopartsGrowupInfo)
	{
		if (oopartsInfo == null)
			return;
		if (oopartsSkillInfo == null)
			return;
		if (charOopartsGrowupInfo == null)
			return;

		List<int> OpIdxList = new List<int>(NetPlayerInfo.OoPartsIdx);
		int findIndex = OpIdxList.FindIndex(item => item == oopartsInfo.Idx);
		int OpLevel = NetPlayerInfo.OopartsLevel[findIndex];
		string oopartsNameStr = SingletonGO<StrMGR>.Instance.GetString(oopartsInfo.NameStrIdx);
		string oopartsSkillConditionStr = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ConditionStrIdx);
		string oopartsSkillActionStr = ComUtils.GetOopartsSkillText_Active(oopartsSkillInfo, (charOopartsGrowupInfo.MaxEnhance - OpLevel));
		if (this.HudInstance != null)
		{
			CCharOopartsResourceInfo oopartsResInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfo.ResIdx);
			if (oopartsResInfo != null)
				HudInstance.ShowOoPartPop(oopartsInfo.grade, oopartsResInfo.IconSpriteName, oopartsNameStr, oopartsSkillConditionStr, oopartsSkillActionStr);
			else
				HudInstance.ShowOoPartPop(oopartsInfo.grade, string.Empty, oopartsNameStr, oopartsSkillConditionStr, oopartsSkillActionStr);
		}
	}

	void PostEventIncreaseTollFromOopartsSkill(CCharOopartsSkillInfo oopartsSkillInfo, List<CTurnObject> targets)
	{
		if (oopartsSkillInfo == null)
			return;
		if (targets == null || targets.Count <= 0)
			return;

		CResSkillActionInfo ActionInfo = SingletonGO<TableMGR>.Instance.GetResSkillActionInfoByIndex(oopartsSkillInfo.ActionIdx);
		if (ActionInfo == null)
			return;

		for (int i = 0; i < targets.Count; ++i)
		{
			CTurnObject target = targets[i];
			if (target == null)
				continue;
			else if (ActionInfo == null)
				continue;
			else if (ActionInfo.TargetEffectName == null)
				continue;

			string cEffectName = ActionInfo.TargetEffectName[0];
			if (string.IsNullOrEmpty(cEffectName) == false)
			{
				string strPath = Utility.CombinePath("effect", cEffectName);
				GameObject goEffect = PoolManager.Spawn(strPath, cEffectName, target.transform);
				goEffect.transform.position = target.transform.position + Camera.main.transform.forward * -2f;
				goEffect.Recycle(1.5f);
			}
		}
	}

	string SetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo)
	{
		string retVal = string.Empty;

		int Aparam_1 = oopartsSkillInfo.Aparam[0];
		int Aparam_2 = oopartsSkillInfo.Aparam[1];
		int Aparam_3 = oopartsSkillInfo.Aparam[2];

		if (Aparam_1 == -1)
		{
			retVal = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
		}
		else if (Aparam_1 != -1 && Aparam_2 == -1)
		{
			retVal = String.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), Aparam_1);
		}
		else if (Aparam_2 != -1 && Aparam_3 == -1)
		{
			retVal = String.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), Aparam_1, Aparam_2);
		}
		else if (Aparam_3 != -1)
		{
			retVal = String.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), Aparam_1, Aparam_2, Aparam_3);
		}

		return retVal;
	}

	IEnumerator coUpdateCostumeSkill(int costumeidx, int SkillIdx, bool runCharacterAnimation, List<CTurnObject> targets, Action<Dictionary<string, int>, CTurnObject, List<CTurnObject>> completeCallBack)
	{
		CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeidx);
		CostumePRSkillDataInfo costumeSkillInfo = SingletonGO<TableMGR>.Instance.CostumePRSkillData.FindFromPRSkillIdx(SkillIdx);

		bool checkState = ((costumeInfo != null && costumeInfo.PRSkill != -1) ? true : false);
		float delayTime;
		StartSkillUsing(checkState, runCharacterAnimation, out delayTime, 0);

		if(costumeInfo != null && costumeSkillInfo != null)
		{
			var findindex = new List<int>(NetPlayerInfo.OoPartsIdx).FindIndex(item => item == costumeidx);
			string oopartsNameStr = SingletonGO<StrMGR>.Instance.GetString(costumeInfo.NameStrIdx);
			string oopartsSkillConditionStr = SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ConditionStrIdx);
			string oopartsSkillActionStr = ComUtils.GetCostumeSkillText_Active(costumeSkillInfo, 0);
			if (this.HudInstance != null)
			{
				ResCostumeDataInfo resCostumeInfo = SingletonGO<TableMGR>.Instance.ResCostumeData.FindFromResCostumeIdx(costumeInfo.CostumeResIdx);
				if (resCostumeInfo != null)
					HudInstance.ShowCostumePop(costumeInfo.Grade, resCostumeInfo.IconFileName, oopartsNameStr, oopartsSkillConditionStr, oopartsSkillActionStr);
				else
					HudInstance.ShowCostumePop(costumeInfo.Grade, string.Empty, oopartsNameStr, oopartsSkillConditionStr, oopartsSkillActionStr);
			}
		}

		yield return new WaitForSeconds(delayTime);

		if(completeCallBack != null)
		{
			Dictionary<string, int> dicEventParam = new Dictionary<string, int>();
			dicEventParam.Add("eventType", H_EVENT_TYPE.TYPE_SKILL_COSTUME);
			dicEventParam.Add("eventId", SkillIdx);
			completeCallBack(dicEventParam, null, null);
		}

		if (costumeSkillInfo != null)
		{
			if (costumeSkillInfo.ActionIdx != H_SKILL_ACTION.ACT_ENEMY_DICE_ONE_USE_TURN)
			{
				CResSkillActionInfo ActionInfo = SingletonGO<TableMGR>.Instance.GetResSkillActionInfoByIndex(costumeSkillInfo.ActionIdx);
				if (targets != null && ActionInfo != null)
				{
					for (int i = 0; i < targets.Count; ++i)
					{
						CTurnObject target = targets[i];
						if (target == null)
							continue;
						else if (ActionInfo == null)
							continue;
						else if (ActionInfo.TargetEffectName == null)
							continue;

						string cEffectName = ActionInfo.TargetEffectName[0];
						if (string.IsNullOrEmpty(cEffectName) == false)
						{
							string strPath = Utility.CombinePath("effect", cEffectName);
							GameObject goEffect = PoolManager.Spawn(strPath, cEffectName, target.transform);
							goEffect.transform.position = target.transform.position + Camera.main.transform.forward * -2f;
							goEffect.Recycle(1.5f);
						}
					}
				}
			}
		}

		yield return null;
	}
}
