/*
 * Shows a timed popup for an in-game event, then returns itself to the in-game pool. PvPInit takes
 * numeric event codes and remaps warnings that concern the local side into chance variants. It
 * then picks a prefab and sounds and spawns the popup, which coPvpEventStart holds for 3 s before
 * recycling it and spawning siren effects on the warned lands. Init does the same for eWarningType
 * values through coEventStart with a 2.5 s hold, and shows a mission warning at most once per
 * mission. Both paths end by recycling this object and setting isDone.
 */
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityHelper;
using UnityHelper.AssetBundles;

public sealed class UI_EventWarning : MonoBehaviour
{
	public enum eWarningType
	{
		Mission_Clear	= 0,
		Mission_Fail	= 1,
		SpecialMatch	= 2,
		FinalMatch		= 3,

		Stage_Win = 4,
		Turn_Win = 5,
		Stage_Lose = 6,
		Turn_Lose = 7,
		Turn_Left = 8,
		Tour_Chance = 9,
		Tour_Warnning = 10,
	}
	
    /// <summary>
    /// Popup spawned by the last PvPInit or Init call; null when no prefab name was chosen or
    /// spawning failed.
    /// </summary>
    private GameObject uiPopupObject;

    /// <summary>
    /// Lands that get siren effects after the popup; rebuilt on each PvPInit call and emptied at
    /// the start of each Init call.
    /// </summary>
    private List<CBlock> m_WarningLands = new List<CBlock>();
    /// <summary>
    /// Set false at the start of PvPInit and true on every path that recycles this object.
    /// </summary>
    public bool isDone { get; private set; }
    public void PvPInit(bool isFirst, int type, CPlayer player, List<int> slotIndices = null, int colorIndex = -1, bool isWin = false)
    {
        isDone = false;
        m_WarningLands.Clear();
        if (slotIndices != null && slotIndices.Count > 0)
        {
            for (int i = 0; i < slotIndices.Count; i++)
            {
                // Indices that resolve to no land are skipped.
                CBlock landByBoardIdx = LandMGR.Instance.GetLnadbyRoomIdx(slotIndices[i]);
                if (landByBoardIdx != null)    
                {
                    m_WarningLands.Add(landByBoardIdx);

                }
            }
        }


        // A repeat warning (isFirst false) with code 10, 12, 20 or 22 skips the popup: it only
        // shows sirens and recycles at once. Other codes fall through.
        if (!isFirst)
        {
            if (type == 10 || type == 20 || type == 12 || type == 22)
            {
                ShowSirenObj();
                InGamePoolManager.Recycle(gameObject);
                isDone = true;
                return;
            }
        }

        int soundindex = -1;

        // A warning about the local side becomes a chance, turning 10 into 12 and 20 into 22. In
        // team PvP this applies to any player on the user's team; otherwise only to the user
        // player.
        if (SingletonGO<TeamMGR>.Instance.isTeamPVP)
        {
            CNetPlayer cNetPlayer = (CNetPlayer)player;
            if (player != null && cNetPlayer.TeamValue == GameController.Instance.userPlayer.TeamValue)
            {
                switch (type)
                {
                    case 10://랜드 경고
                        type = 12;
                        break;
                    case 20://관광지 경고
                        type = 22;
                        break;

                }
            }
        }
        else if (player != null && ((CNetPlayer)player).IsUserPlayer)
        {
            switch (type)
            {
                case 10://랜드 경고
                    type = 12;
                    break;
                case 20://관광지 경고
                    type = 22;
                    break;

            }
        }

        string resName = string.Empty;
        switch (type)
        {
            case 10: // "사용자 혹은 상대편 의 랜드가 색상 경고에 걸렸을때"
                resName = "ui_notice_warnning_color";
                SoundManager.Instance.PlaySound("Color_warning", SoundInfoData.SoundType.VOICE);
                SoundManager.Instance.PlaySound("IN_WARNING_COLOR", SoundInfoData.SoundType.FX);
                // player may be null here and in cases 20 and 21.
                if (player != null && ((CNetPlayer)player).IsUserPlayer)
                {
                    Config.GetVibrate();
                }
                break;
            case 11: // "사용자 혹은 상대방이 색상 이벤트를 완성했을때" 
                resName = "";
                if(slotIndices != null && slotIndices.Count > 0)
                {
                    for(int i =0; i< slotIndices.Count; i++)
                    {
                        // Completion effects look lands up by board coordinate, unlike the room
                        // index used for m_WarningLands, and each effect is destroyed after 3 s.
                        // resName stays empty, so no popup is spawned and this object is recycled
                        // at once below.
                        CBlock land = LandMGR.Instance.GetLandByBoardCoord(slotIndices[i]);
                        if (land == null)
                            continue;

                        string Fxname = "fx_line_color_finish";
                        string FXpath = Utility.CombinePath(AssetBundlePathes.Effect, Fxname);
                        GameObject FXobj = AssetBundleManagerExtensions.LoadAndInstantiate(FXpath, Fxname, land.transform, true);

                        if (FXobj != null)
                        {
                            FXobj.transform.localEulerAngles = Vector3.zero;
                            Destroy(FXobj, 3.0f);
                        }
                    }
                }

                break;
            case 12: // "사용자 혹은 상대방의 랜드가 색상 기회에 걸렸을때"
                resName = "ui_notice_chance_color";
                SoundManager.Instance.PlaySound("Color_chance", SoundInfoData.SoundType.VOICE);
                SoundManager.Instance.PlaySound("IN_CHANCE_COLOR", SoundInfoData.SoundType.FX);
                break;
            case 20: //"사용자 혹은 상대방의 관광지가 경고에 걸렸을때." 
                resName = "ui_notice_warnning_tourist";
                SoundManager.Instance.PlaySound("Toursite_warning", SoundInfoData.SoundType.VOICE);
                SoundManager.Instance.PlaySound("IN_WARNING_TOURIST", SoundInfoData.SoundType.FX);

                if (player != null && ((CNetPlayer)player).IsUserPlayer)
                {
                    Config.GetVibrate();
                }
                break;
            case 21: //"사용자 혹은 상대방이 관광지 이벤트를 완성했을때" 
                resName = "ui_notice_tourist_complete";
                if (player != null && ((CNetPlayer)player).IsUserPlayer)
                {
                    Config.GetVibrate();
                }
                break;
            case 22: //"사용자 혹은 상대방의 관광지가 색상 기회에 걸렸을때." 
                resName = "ui_notice_chance_tourist";
                SoundManager.Instance.PlaySound("Toursite_chance", SoundInfoData.SoundType.VOICE);
                SoundManager.Instance.PlaySound("IN_CHANCE_TOURIST", SoundInfoData.SoundType.FX);
                break;
            // Codes 30 to 32 pick win or lose art. Story mode uses the chapter prefabs; other
            // modes use a Korea-specific win prefab when the service target is Korea. Example:
            // code 31, isWin true, Pvp mode, Korea target gives ui_color_win_kr. Code 33 always
            // uses the chapter art.
            case 30://파산승리
                if (isWin)
                {
                    SoundManager.Instance.PlaySound("IN_VICTORY", SoundInfoData.SoundType.FX);
                    if (GameController.Instance.Mode != GameController.GameMode.Story)
                    {
                        resName = AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea ? "ui_bankrupt_win_kr" : "ui_bankrupt_win";
                    }
                    else
                    {
                        resName = "ui_chapter_win";
                    }
                }
                else
                {
                    SoundManager.Instance.PlaySound("IN_DEFEAT", SoundInfoData.SoundType.FX);
                    resName = (GameController.Instance.Mode != GameController.GameMode.Story) ? "ui_bankrupt_lose" : "ui_chapter_lose";
                }
                break;
            case 31://생존승리
                if (isWin)
                {
                    SoundManager.Instance.PlaySound("IN_VICTORY", SoundInfoData.SoundType.FX);
                    if (GameController.Instance.Mode != GameController.GameMode.Story)
                    {
                        resName = AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea ? "ui_color_win_kr" : "ui_color_win";
                    }
                    else
                    {
                        resName = "ui_chapter_win";
                    }
                }
                else
                {
                    SoundManager.Instance.PlaySound("IN_DEFEAT", SoundInfoData.SoundType.FX);
                    resName = (GameController.Instance.Mode != GameController.GameMode.Story) ? "ui_notice_lose_color" : "ui_chapter_lose";
                }
                break;
            case 32://턴엔드 승리
                if (isWin)
                {
                    SoundManager.Instance.PlaySound("IN_VICTORY", SoundInfoData.SoundType.FX);
                    if (GameController.Instance.Mode != GameController.GameMode.Story)
                    {
                        resName = AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea ? "ui_turn_win_kr" : "ui_turn_win";
                    }
                    else
                    {
                        resName = "ui_chapter_win";
                    }
                }
                else
                {
                    SoundManager.Instance.PlaySound("IN_DEFEAT", SoundInfoData.SoundType.FX);
                    resName = (GameController.Instance.Mode != GameController.GameMode.Story) ? "ui_notice_lose_turn_end" : "ui_chapter_lose";
                }
                break;
            case 33:
                if (isWin)
                {
                    SoundManager.Instance.PlaySound("IN_VICTORY", SoundInfoData.SoundType.FX);
                }
                else
                {
                    SoundManager.Instance.PlaySound("IN_DEFEAT", SoundInfoData.SoundType.FX);
                }
                resName = isWin ? "ui_chapter_win" : "ui_chapter_lose";
                break;
        }

        // An empty name skips spawning, which sends the code to the recycle branch below.
        if (!string.IsNullOrEmpty(resName))
            uiPopupObject = InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, resName, resName);
        else
            uiPopupObject = null;

        if (uiPopupObject != null)
        {
            if (soundindex > -1)
            {
                SoundManager.Instance.Play(soundindex, SoundInfoData.SoundType.FX);
            }

            StartCoroutine(coPvpEventStart());
        }
        else
        {
            InGamePoolManager.Recycle(gameObject);
            isDone = true;
        }
    }

    /// <summary>
    /// Polls every 0.01 s until the popup is active in the hierarchy, holds it 3 s, then recycles
    /// it. It then shows the sirens, recycles this object and marks it done.
    /// </summary>
    private IEnumerator coPvpEventStart()
    {
        uiPopupObject.SetActive(true);

        while (!uiPopupObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(0.01f);
        }

        yield return new WaitForSeconds(3.0f);

        if (uiPopupObject != null)
        {

            InGamePoolManager.Recycle(uiPopupObject);

        }

        ShowSirenObj();
        InGamePoolManager.Recycle(this.gameObject);

        isDone = true;
        yield return null;
    }

    /// <summary>
    /// Spawns fx_siren_l on every non-null warned land, whether or not it is a corner; coEventStart
    /// chooses between the corner and normal effects.
    /// </summary>
    private void ShowSirenObj()
    {
        if (m_WarningLands == null)
            return;

        if (m_WarningLands.Count <= 0)
            return;

        foreach (var item in m_WarningLands)
        {
            if (item == null)
                continue;

            string Fxname = "fx_siren_l";
            string FXpath = Utility.CombinePath(AssetBundlePathes.Effect, Fxname);
            GameObject itemFXobj = PoolManager.Spawn(FXpath, Fxname, item.transform, true, 1, PoolManager.PoolMode.Once);

            if (itemFXobj != null)
            {
                itemFXobj.transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    public void Init(eWarningType _type, CPlayer _p = null, CClearConditionInfo mission = null)
	{
		m_WarningLands.Clear();
		// A mission whose entry is already flagged IsShowWarning is skipped. Passing a mission
		// requires a non-null _p whose MissionInfo holds an entry with the same Index, since the
		// Find result is used directly.
		if (mission != null && _p.MissionInfo.Find(_item => _item.Index == mission.Index).IsShowWarning)
		{
            InGamePoolManager.Recycle(gameObject);
            isDone = true;
            return;
        }


		string resName = string.Empty;
		string snd = string.Empty;
		switch (_type)
		{
			case eWarningType.Mission_Clear: resName = "UI_Warning_Mission_Win"; break;
			case eWarningType.Mission_Fail: resName = "UI_Warning_Mission_Fail"; break;
			case eWarningType.SpecialMatch: snd = "Specialtymatch"; resName = "UI_Title_SpecialMatch"; break;
			case eWarningType.FinalMatch: snd = "Finalmatch"; resName = "UI_Title_FinalMatch"; break;
			case eWarningType.Stage_Win: snd = "Mission_success"; resName = "UI_MissionComplete_Win"; break;
			case eWarningType.Turn_Win: resName = "UI_TurnEnd_Win"; break;
			case eWarningType.Stage_Lose: snd = "Mission_fail"; resName = "UI_MissionComplete_Lose"; break;
			case eWarningType.Turn_Lose: resName = "UI_TurnEnd_Lose"; break;
			case eWarningType.Turn_Left: resName = "UI_Warning_Turn"; break;
			//공개기능 아님
			case eWarningType.Tour_Chance: break;
			case eWarningType.Tour_Warnning: break;

		}

		if(_p != null && mission != null)
        {
			m_WarningLands.Clear();
        }

		if(mission != null)
        {
			// Flags the mission entry so a later Init with the same mission returns early above.
			_p.MissionInfo.Find(_item => _item.Index == mission.Index).IsShowWarning = true;
        }

		// Spawned under the center anchor; the optional sound plays only when the popup exists.
		uiPopupObject = ComUtils.AssetBundles.InstantiateGameUI(resName, GameCommon.Anchor_Center);
		if (uiPopupObject != null)
		{
			if (!string.IsNullOrEmpty(snd))
				SoundManager.Instance.PlaySound(snd, SoundInfoData.SoundType.FX);

			StartCoroutine(coEventStart());
		}
		else
		{
			InGamePoolManager.Recycle(gameObject);
            isDone = true;
        }
	}

	/// <summary>
	/// Same flow as coPvpEventStart, but with a 2.5 s hold and without activating the popup first.
	/// </summary>
	private IEnumerator coEventStart()
	{
		while (!uiPopupObject.activeInHierarchy)
			yield return new WaitForSeconds(0.01f);

		yield return new WaitForSeconds(2.5f);

		if (uiPopupObject != null)
		{
			InGamePoolManager.Recycle(uiPopupObject);
		}

		if (m_WarningLands != null && m_WarningLands.Count > 0)
		{
			for (int i = 0; i < m_WarningLands.Count; i++)
			{
				var warningLand = m_WarningLands[i];
				// Corner lands get fx_siren_l, all others fx_siren.
				string Fxname = warningLand.m_IsAtCorner ? "fx_siren_l" : "fx_siren";
				string FXpath = Utility.CombinePath(AssetBundlePathes.Effect, Fxname);
				GameObject itemFXobj = PoolManager.Spawn(FXpath, Fxname, warningLand.transform, true, 1, PoolManager.PoolMode.Once);
				if (itemFXobj != null)
				{
					itemFXobj.transform.localEulerAngles = Vector3.zero;
				}
			}
		}
		if (uiPopupObject != null)
		{
			InGamePoolManager.Recycle(uiPopupObject);
		}
		InGamePoolManager.Recycle(this.gameObject);
        isDone = true;
        yield return null;
	}
	/// <summary>
	/// Clears GameController's uiEventWarning reference whenever this object is disabled.
	/// </summary>
	private void OnDisable()
    {
		GameController.Instance.uiEventWarning = null;
    }
}
