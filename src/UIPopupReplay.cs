/*
 * Fills a match-record popup in one of two modes and handles taps on it: a stored battle replay,
 * or a live room that can be watched. SetItemDisplay (replay) and SetWatchingDisplay (watch) each
 * reset the shared widgets: the result banner, the map texture, the replay and expiry objects, and
 * every player slot. Each then dispatches on the user count. Two players fill both detail slots;
 * three put one player in detail slot 0 and the others in PlayerInfoList slots 2 and 3; four fill
 * all PlayerInfoList slots grouped by team. WatchingAction decides what OnClickReplay does, and
 * info popups are opened through the shared dic after a web response arrives.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using static dalmeTra.BlueMarbleM.Client.Global;

public sealed class UIPopupReplay : UIItemDisplayInfo
{
    #region SubClass

    /// <summary>
    /// Widgets for a player slot that shows the full loadout. OopartsList needs at least four
    /// entries and HeroList at least three, because the detail profile methods index them directly
    /// without checking the count.
    /// </summary>
    [Serializable]
    public class PlayerInfoDetail
    {

        public UILabel NickName;

        public UILabel PvpPoint;

        public UILabel PointFallWidth;

        public UISprite WinIcon;

        public UICharacterDisplayInfo CharDisplay = null;

        public List<UIOopartsDisplayInfo> OopartsList;

        public List<UIHeroIconDisplayInfo> HeroList;
    }

    /// <summary>
    /// Compact player slot with only name, points, result marker and character. In four-player
    /// layouts, slots 0 and 1 hold one team and slots 2 upward hold the other players.
    /// </summary>
    [Serializable]
    public class PlayerInfo
    {
        public UILabel NickName;

        public UILabel PvpPoint;

        public UILabel PointFallWidth;

        public UISprite WinIcon;

        public UICharacterDisplayInfo CharDisplay = null;
    }

    #endregion

    // Various UIs
    public List<PlayerInfoDetail> PlayerInfoDetailList;

    /// <summary>
    /// SetTriple, SetTeam and their watch counterparts index up to 3, so this list needs four
    /// entries for three- and four-player matches.
    /// </summary>
    public List<PlayerInfo> PlayerInfoList;

    /// <summary>
    /// Hidden in watch mode and re-enabled at the start of SetItemDisplay, so switching back to
    /// replay mode restores it.
    /// </summary>
    public UISprite MatchResultSprite;

    public UILabel MatchResultLabel;

    public UILabel MatchInfoLabel;

    public UILabel MatchArenaLabel;

    /// <summary>
    /// Only replaced when a map image path resolves. Otherwise it keeps whatever texture it showed
    /// before.
    /// </summary>
    public UITexture MatchMapTexture;

    public UILabel ReplayLabel;

    /// <summary>
    /// ReplayObj and ExpireObj are toggled as a pair. The replay button shows while the battle
    /// index is usable, and the expiry marker shows when BattleIdx is -1.
    /// </summary>
    public GameObject ReplayObj = null;
    public GameObject ExpireObj = null;

    /// <summary>
    /// Replay currently shown. OnClickReplay sends its BattleIdx, and OnLoadReplayCallback changes
    /// that index and redraws from this same object.
    /// </summary>
    private WebResponseBattleReplayInfo.UserBattleReplay ReplayInfo;

    /// <summary>
    /// User whose point of view the replay is drawn from. It decides which player lands in detail
    /// slot 0 or PlayerInfoList slot 0, and it is sent with the replay data request.
    /// </summary>
    private long TargetId;

    /// <summary>
    /// One shared parameter bag for all info popups. Every handler clears it before filling it, so
    /// a second tap before the first response arrives replaces the first tap's values.
    /// </summary>
    private Dictionary<string, object> dic = new Dictionary<string, object>();

    /// <summary>
    /// Switches the popup to replay mode and redraws everything from replayInfo. Clearing
    /// WatchingAction makes OnClickReplay request replay data instead of calling a watch callback.
    /// OnLoadReplayCallback also calls this after a failed load, so every widget it touches must be
    /// reset here, not just set once.
    /// </summary>
    public void SetItemDisplay(WebResponseBattleReplayInfo.UserBattleReplay replayInfo, long targetId)
    {
        WatchingAction = null;
        MatchResultSprite.enabled = true;
        MatchResultLabel.gameObject.SetActive(true);

        TargetId = targetId;
        ReplayInfo = replayInfo;

        // The button caption comes from the string table, while watch mode writes a literal
        // caption instead.
        ReplayLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 95);

        // WinType values 30 to 33 each pick a reason string, with separate strings for a win and a
        // loss. Any other value leaves wintype empty, so the label shows only the empty colour
        // tag.
        string wintype = string.Empty;
        // Only a value of 1 counts as a win. Every other value takes the defeat branch with its
        // own sprite, text colour and effect colour.
        if (ReplayInfo.IsWin == 1)
        {
            
            switch (ReplayInfo.WinType)
            {
                case 30:
                    wintype = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 223);
                    break;
                case 31:
                    wintype = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 224);
                    break;
                case 32:
                    wintype = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 225);
                    break;
                case 33:
                    wintype = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 226);
                    break;
            }
            MatchResultSprite.spriteName = "icon_Victory";
            // Wraps the reason in NGUI colour markup ([RRGGBBAA]...[-]). The text colour is
            // therefore set inline, while effectColor on the next line tints the label's outline
            // or shadow.
            wintype = string.Format("[FBDF58FF]{0}[-]", wintype);

            MatchResultLabel.effectColor = new Color32(115, 3, 2, 255);
            MatchResultLabel.text = wintype;
        }
        else
        {
           
            switch (ReplayInfo.WinType)
            {
                case 30:
                    wintype = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 227);
                    break;
                case 31:
                    wintype = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 228);
                    break;
                case 32:
                    wintype = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 229);
                    break;
                case 33:
                    wintype = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 230);
                    break;
            }
            MatchResultSprite.spriteName = "icon_defeated";
            wintype = string.Format("[D73533FF]{0}[-]", wintype);
            MatchResultLabel.effectColor = new Color32(37, 37, 37, 255);
            MatchResultLabel.text = wintype;
        }

        // UserCnt 2, 3 and 4 choose the match-type text. Any other count leaves it empty and also
        // matches no case in the layout switch at the end, so no player slot is shown.
        string type = string.Empty;
        switch (ReplayInfo.UserCnt)
        {
            case 2:
                type = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 147);
                break;
            case 3:
                type = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 148);
                break;
            case 4:
                type = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 149);
                break;
        }

        // The string-table entry is used as a format string with LastTurn as {0}. MatchInfoLabel
        // then reads "type-turn", for example the two-player text, a hyphen, then the turn text
        // with 15 filled in for a match that ended on turn 15.
        string turn = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 371), ReplayInfo.LastTurn);
        MatchInfoLabel.text = string.Format("{0}-{1}", type, turn);
        // Looked up by StageIdx. It feeds the arena level label, and in the non-Thailand branch it
        // is the fallback key for the map when the replay has no MapIdx.
        CPvpStageInfo pvpStageInfo = SingletonGO<TableMGR>.Instance.PvpStageInfoData.Value.Find(item => item.StageIDX == ReplayInfo.StageIdx);

        string mapIconPath = string.Empty;
        // For the Thailand service target, the replay map image comes straight from a stage
        // resource table keyed by StageIdx. Other targets resolve it through the map info tables.
        if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand)
        {
            CPvpStageResInfo pvpStageResInfo = SingletonGO<TableMGR>.Instance.GetPvpStageResInfoByIdx(ReplayInfo.StageIdx);
            mapIconPath = pvpStageResInfo.ReplayMapFileName;
        }
        else
        {
            CPvpMapInfo pvpMapInfo;
            // A MapIdx above 0 means the replay names its own map. A value of 0 or less falls back
            // to the map info found by the stage's level.
            if (ReplayInfo.MapIdx > 0)
                pvpMapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromMapIdx(ReplayInfo.MapIdx);
            else
                pvpMapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromIdx(pvpStageInfo.StageLV);

            // When no map info is found, mapIconPath stays empty and the texture is left unchanged
            // by the check below.
            if (pvpMapInfo != null)
            {
                CPvpMapResInfo pvpMapResInfo = SingletonGO<TableMGR>.Instance.PvpMapResInfoData.FindFromMapIdx(pvpMapInfo.MapIdx);
                mapIconPath = pvpMapResInfo.ReplayMapFileName;
            }
        }

        if (!string.IsNullOrEmpty(mapIconPath))
            MatchMapTexture.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(mapIconPath);

        MatchArenaLabel.text = pvpStageInfo.StageLV.ToString();

        // Hides every character display before the layout runs. The layout methods re-enable only
        // the slots they fill, so slots left over from an earlier call with more players
        // disappear.
        for (int i = 0; i < PlayerInfoList.Count; i++)
        {
            PlayerInfoList[i].CharDisplay.gameObject.SetActive(false);
        }

        PlayerInfoDetailList[0].CharDisplay.gameObject.SetActive(false);
        PlayerInfoDetailList[1].CharDisplay.gameObject.SetActive(false);
        // -1 marks a replay that can no longer be played. It is also the value
        // OnLoadReplayCallback writes when a load fails.
        if (replayInfo.BattleIdx == -1)
        {
            ReplayObj.SetActive(false);
            ExpireObj.SetActive(true);
        }
        else
        {
            ReplayObj.SetActive(true);
            ExpireObj.SetActive(false);
        }

        switch (ReplayInfo.UserCnt)
        {
            case 2:
                SetDual();
                break;
            case 3:
                SetTriple();
                break;
            case 4:
                SetTeam();
                break;
        }
    }

    /// <summary>
    /// Puts the target in detail slot 0 and any other user in detail slot 1. With exactly two
    /// users, each slot is written once.
    /// </summary>
    private void SetDual()
    {
        PlayerInfoDetailList[0].CharDisplay.gameObject.SetActive(true);
        PlayerInfoDetailList[1].CharDisplay.gameObject.SetActive(true);

        for (int i = 0; i < ReplayInfo.Users.Count; i++)
        {
            if (ReplayInfo.Users[i].UserId == TargetId)
                SetDetailProfile(0, ReplayInfo.Users[i]);
            else
                SetDetailProfile(1, ReplayInfo.Users[i]);
        }
    }

    /// <summary>
    /// Puts the target in detail slot 0 and the other users into PlayerInfoList slots 2 and 3, in
    /// the order they appear in Users. Compact slots 0 and 1 and detail slot 1 stay hidden.
    /// </summary>
    private void SetTriple()
    {
        PlayerInfoDetailList[0].CharDisplay.gameObject.SetActive(true);
        PlayerInfoList[2].CharDisplay.gameObject.SetActive(true);
        PlayerInfoList[3].CharDisplay.gameObject.SetActive(true);

        // Non-target users start at compact slot 2 and advance by one each. For example, users [X,
        // target, Y] give X slot 2 and Y slot 3.
        int index = 2;
        for (int i = 0; i < ReplayInfo.Users.Count; i++)
        {
            if (ReplayInfo.Users[i].UserId == TargetId)
                SetDetailProfile(0, ReplayInfo.Users[i]);
            else
            {
                SetProfile(index, ReplayInfo.Users[i]);
                index++;
            }
        }
    }

    /// <summary>
    /// Four-player layout. The target goes to compact slot 0 and its team is recorded. Teammates
    /// then go to slot 1, and the remaining players fill slots 2 and up in list order.
    /// </summary>
    private void SetTeam()
    {
        for (int i = 0; i < PlayerInfoList.Count; i++)
        {
            PlayerInfoList[i].CharDisplay.gameObject.SetActive(true);
        }

        int offsetIndex = 2;
        int team = 0;
        // Works on a copy, so removing the target below does not change ReplayInfo.Users, which a
        // later redraw reads again.
        List<WebResponseBattleReplayInfo.UserBattleReplay.UserData> tempList = new List<WebResponseBattleReplayInfo.UserBattleReplay.UserData>();
        tempList.AddRange(ReplayInfo.Users);
        for (int i = 0; i < tempList.Count; i++)
        {
            if(tempList[i].UserId==TargetId)
            {
                SetProfile(0, tempList[i]);
                team = tempList[i].Team;
                // Removes the target from the copy, so the second pass sees only the other
                // players.
                tempList.RemoveAt(i);
            }
        }

        // Example: users A (team 1, target), B (team 2), C (team 1), D (team 2). A takes slot 0, B
        // slot 2, C slot 1 and D slot 3.
        for(int i=0;i<tempList.Count;i++)
        {
            if (tempList[i].Team == team)
            {
                SetProfile(1, tempList[i]);
            }
            else
            {
                SetProfile(offsetIndex, tempList[i]);
                offsetIndex++;
            }
        }
    }

    /// <summary>
    /// Writes the name, crown total and full loadout of one user into detail slot index. Slot 0
    /// also shows the crown change, while other slots show a win marker when they have one.
    /// </summary>
    private void SetDetailProfile(int index, WebResponseBattleReplayInfo.UserBattleReplay.UserData UserInfoData)
    {
        PlayerInfoDetailList[index].NickName.text = UserInfoData.Nickname;
        PlayerInfoDetailList[index].PvpPoint.text = UserInfoData.Crown.ToString();

        if (index == 0)
        {
            PlayerInfoDetailList[index].PointFallWidth.gameObject.SetActive(true);
            // A positive change gets an explicit plus sign in one colour. Zero or negative changes
            // use the other colour and print as is: 12 gives "+12", -8 gives "-8" and 0 gives "0".
            if (UserInfoData.GetCrown > 0)
                PlayerInfoDetailList[index].PointFallWidth.text = string.Format("[00A8FFFF]+{0}[-]", UserInfoData.GetCrown);
            else
                PlayerInfoDetailList[index].PointFallWidth.text = string.Format("[B00402FF]{0}[-]", UserInfoData.GetCrown.ToString());
        }

        else if (PlayerInfoDetailList[index].WinIcon != null)
        {
            // Only Winner == 1 shows the icon. Every other value hides it, which also resets an
            // icon left visible by an earlier draw.
            if (UserInfoData.Winner == 1)
                PlayerInfoDetailList[index].WinIcon.gameObject.SetActive(true);
            else
                PlayerInfoDetailList[index].WinIcon.gameObject.SetActive(false);
        }

        // Taps on the character portrait are routed to OnClickChar, which receives the character's
        // card info and level.
        PlayerInfoDetailList[index].CharDisplay.SetDisplay(UserInfoData.CharIdx, UserInfoData.CharLevel, UserInfoData.CostumeIdx);
        PlayerInfoDetailList[index].CharDisplay.levelLabel.text = UserInfoData.CharLevel.ToString();
        PlayerInfoDetailList[index].CharDisplay.OnInfoMethod = OnClickChar;


        // The character's grade chooses the slot configuration. The card is found by CharIdx, then
        // the slot info by that card's grade.
        CCharCardInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(UserInfoData.CharIdx, true);
        CCharSlotInfo charSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(charInfo.Grade);   

        // Hides the fourth ooparts widget and the third hero widget before the loop below writes
        // to them.
        if (AppSettings.Instance.HideSlotSS == true)
        {
            PlayerInfoDetailList[index].OopartsList[3].gameObject.SetActive(false);
            PlayerInfoDetailList[index].HeroList[2].gameObject.SetActive(false);
        }

        // The loop reads indices 0 to 3 of OopartsSlot and 0 to 2 of HeroSlot, so the slot
        // configuration must provide at least that many values.
        int[] OpartsSlotArray = charSlotInfo.OopartsSlot;

        // One loop drives four ooparts slots and, for indices 0 to 2, three hero slots. Owned
        // items are displayed; past the owned count, SetLimit gets the slot's config value, its
        // position and the character level. For example, two ooparts and three heroes give ooparts
        // 0 and 1 displayed, ooparts 2 and 3 limited, and all heroes displayed.
        for (int opartsIndex = 0; opartsIndex < 4; ++opartsIndex)
        {
            if (opartsIndex < UserInfoData.Oparts.Count)
            {
                PlayerInfoDetailList[index].OopartsList[opartsIndex].SetDisplay(UserInfoData.Oparts[opartsIndex].OpartIdx,
                                                                UserInfoData.Oparts[opartsIndex].OpartLevel,
                                                                -99,
                                                                OpartsSlotArray[opartsIndex],
                                                                opartsIndex,
                                                                UserInfoData.CharLevel,
                                                                UserInfoData.CostumeIdx, true);
                // Tapping a displayed ooparts opens its info through OnOopartsInfo.
                PlayerInfoDetailList[index].OopartsList[opartsIndex].OnInfoMethod = OnOopartsInfo;
            }
            else
            {
                PlayerInfoDetailList[index].OopartsList[opartsIndex].SetLimit(OpartsSlotArray[opartsIndex], opartsIndex, UserInfoData.CharLevel);
            }

            if (opartsIndex < 3)
            {
                if (opartsIndex < UserInfoData.Heros.Count)
                {
                    PlayerInfoDetailList[index].HeroList[opartsIndex].SetDisplay(UserInfoData.Heros[opartsIndex].HeroIdx, UserInfoData.Heros[opartsIndex].HeroLv, true);
                    PlayerInfoDetailList[index].HeroList[opartsIndex].OnInfoMethod = OnHeroInfo;
                }
                else
                {
                    var heroSolotArray = charSlotInfo.HeroSlot;
                    PlayerInfoDetailList[index].HeroList[opartsIndex].SetLimit(heroSolotArray[opartsIndex], opartsIndex, UserInfoData.CharLevel);
                    // Clears the tap handler, so an empty hero slot opens nothing even if it held
                    // a hero in an earlier draw.
                    PlayerInfoDetailList[index].HeroList[opartsIndex].OnInfoMethod = null;
                }
            }
        }


    }

    /// <summary>
    /// Compact counterpart of SetDetailProfile. It uses the same crown-change and win-marker rules
    /// but draws no loadout.
    /// </summary>
    private void SetProfile(int index, WebResponseBattleReplayInfo.UserBattleReplay.UserData UserInfoData)
    {
        PlayerInfoList[index].NickName.text = UserInfoData.Nickname;
        PlayerInfoList[index].PvpPoint.text = UserInfoData.Crown.ToString();

        if (index == 0)
        {
            PlayerInfoList[index].PointFallWidth.gameObject.SetActive(true);
            if (UserInfoData.GetCrown > 0)
                PlayerInfoList[index].PointFallWidth.text = string.Format("[00A8FFFF]+{0}[-]", UserInfoData.GetCrown);
            else
                PlayerInfoList[index].PointFallWidth.text = string.Format("[B00402FF]{0}[-]", UserInfoData.GetCrown.ToString());
        }
        
        else if (PlayerInfoList[index].WinIcon != null)
        {
            if (UserInfoData.Winner == 1)
                PlayerInfoList[index].WinIcon.gameObject.SetActive(true);
            else
                PlayerInfoList[index].WinIcon.gameObject.SetActive(false);
        }

        PlayerInfoList[index].CharDisplay.SetDisplay(UserInfoData.CharIdx, UserInfoData.CharLevel, UserInfoData.CostumeIdx);
        PlayerInfoList[index].CharDisplay.levelLabel.text = UserInfoData.CharLevel.ToString();
        PlayerInfoList[index].CharDisplay.OnInfoMethod = OnClickChar;
    }

    #region method

    /// <summary>
    /// In replay mode, this requests replay data for TargetId and the current BattleIdx. In watch
    /// mode, it hands the stored room data to the caller's callback once and clears the callback,
    /// so the next tap takes the request branch.
    /// </summary>
    public void OnClickReplay()
    {
        if(WatchingAction==null)
        {
            // Blocks all UI input and the back key until ReplayCallBack restores them.
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            WebRequest.BattleReplayData(TargetId, ReplayInfo.BattleIdx, ReplayCallBack);
        }
        else
        {
            WatchingAction(BattlesData);
            WatchingAction = null;
        }
    }

    /// <summary>
    /// On success with a non-empty URL, asks for confirmation. Confirming starts CommonManager's
    /// LoadReplay coroutine on this component, which reports back through OnLoadReplayCallback.
    /// </summary>
    void ReplayCallBack(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            WebResponseBattleReplayData replayData = WebResponseBattleReplayData.Create(response);
            if (!string.IsNullOrEmpty(replayData.replayUrl))
            {
                UI_CommonPopup.DelOk yes = () =>
                {
                    StartCoroutine(UnityHelper.MonoSingleton<CommonManager>.Instance.LoadReplay(replayData.replayUrl, OnLoadReplayCallback));
                };

                // Cancelling only closes the confirmation. Nothing else changes.
                UI_CommonPopup.DelCancel no = () =>
                {

                };

                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 95), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 96), yes, no, null, null, null, string.Empty, string.Empty);
            }
        }

        // Runs on both success and failure, so input is always unblocked once the response
        // arrives.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }

    /// <summary>
    /// This fuction processes after playing replaydata.
    /// </summary>
    /// <param name="success">You can succeed in playing if this is true.</param>
    void OnLoadReplayCallback(bool success)
    {
        // A failed load marks the battle as expired and redraws through SetItemDisplay, which
        // swaps the replay button for the expiry marker. A successful load changes nothing here.
        if(success==true)
        {
            
        }
        else
        {
            ReplayInfo.BattleIdx = -1;
            SetItemDisplay(ReplayInfo, TargetId);
        }
    }

    /// <summary>
    /// Stores the ooparts info and level in dic, blocks input and sends an adventure detail request
    /// with argument 2. The popup opens only when the response arrives.
    /// </summary>
    void OnOopartsInfo(CCharOopartsInfo OopartInfo, int oopartlevel)
    {
        dic.Clear();
        dic.Add("SimpleOopartInfo", OopartInfo);
        dic.Add("SimpleOopartlevel", oopartlevel);
        AllowBackKey = false;
        UICamera.ignoreAllEvents = true;
        WebRequest.UserAdventureDetail(2, ResponseRuinCallBack);
    }
    /// <summary>
    /// On success, instantiates the ooparts detail popup with dic as its parameters. On failure no
    /// popup opens, but input and the back key are restored either way.
    /// </summary>
    void ResponseRuinCallBack(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_ooparts_detail_info_popup)", GameCommon.m_UiCenter, dic);
        }

        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;
    }

    /// <summary>
    /// Unlike the other handlers, opens the hero popup immediately, with no web request and no
    /// input blocking.
    /// </summary>
    void OnHeroInfo(int heroidx)
    {
        dic.Clear();
        dic.Add("SimpleHeroidx", heroidx);
        SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_HeroInfoPopup_out", GameCommon.m_UiCenter, dic);
    }

    /// <summary>
    /// Shared portrait handler for every profile method in both modes. It follows the ooparts
    /// pattern but sends request argument 1 and opens its popup from ResponseSpaceCallBack.
    /// </summary>
    public void OnClickChar(CCharCardInfo charinfo, int charlevel)
    {
        dic.Clear();
        dic.Add("SimpleCharInfo", charinfo);
        dic.Add("SimpleCharlevel", charlevel);

        AllowBackKey = false;
        UICamera.ignoreAllEvents = true;
        WebRequest.UserAdventureDetail(1, ResponseSpaceCallBack);
    }
    /// <summary>
    /// On success, instantiates the character detail popup with dic. Input is restored whether or
    /// not the request succeeded.
    /// </summary>
    void ResponseSpaceCallBack(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_blackshop_character_detail_info_popup)", GameCommon.m_UiCenter, dic);          
        }

        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;
    }
    #endregion

    // 사전 예약자용
    #region 사전예약 관전하기

    WebResponsePlayList.BattlesData BattlesData;
    /// <summary>
    /// Copied into each filled slot's GradeBGPanel.depth in watch mode, so the character
    /// backgrounds draw at the caller's panel depth.
    /// </summary>
    int CharDepth;

    private static UI_CommonPopup.DelCancel bvc;

    /// <summary>
    /// Non-null only in watch mode. SetWatchingDisplay sets it, while SetItemDisplay and
    /// OnClickReplay clear it.
    /// </summary>
    UnityAction<WebResponsePlayList.BattlesData> WatchingAction = null;


    /// <summary>
    /// Switches the popup to watch mode. It hides the result banner and the expiry marker, shows
    /// the button with a literal caption, and fills the info and arena labels from room data. It
    /// also stores depth and the callback that OnClickReplay invokes.
    /// </summary>
    public void SetWatchingDisplay(WebResponsePlayList.BattlesData battlesData, int depth, UnityAction<WebResponsePlayList.BattlesData> unityAction)
    {
        CharDepth = depth;
        BattlesData = battlesData;
        WatchingAction = unityAction;
        ExpireObj.SetActive(false);
        MatchResultSprite.enabled = false;
        MatchResultLabel.gameObject.SetActive(false);
        ReplayObj.SetActive(true);
        ReplayLabel.text = "_관전하기";

        StringBuilder sb = new StringBuilder();
        // The room number is the only match info shown; for example, RoomIdx 57 gives "No.57".
        sb.AppendFormat("No.{0}", battlesData.RoomIdx);
        MatchInfoLabel.text = sb.ToString();
        MatchArenaLabel.text = battlesData.StageLevel.ToString();

        // Unlike replay mode, this has no MapIdx or service-target branch: the map always comes
        // from the stage level.
        CPvpMapInfo pvpMapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromIdx(battlesData.StageLevel);
        CPvpMapResInfo pvpMapResInfo = SingletonGO<TableMGR>.Instance.PvpMapResInfoData.FindFromMapIdx(pvpMapInfo.MapIdx);
        if (pvpMapResInfo != null)
            MatchMapTexture.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(pvpMapResInfo.ReplayMapFileName);

        // Same hide-everything reset as replay mode, so the layout methods below only need to
        // enable the slots they fill.
        for (int i = 0; i < PlayerInfoList.Count; i++)
        {
            PlayerInfoList[i].CharDisplay.gameObject.SetActive(false);
        }

        PlayerInfoDetailList[0].CharDisplay.gameObject.SetActive(false);
        PlayerInfoDetailList[1].CharDisplay.gameObject.SetActive(false);

        switch (battlesData.UserCnt)
        {
            case 2:
                WatchingDual(battlesData.Users);
                break;
            case 3:
                WatchingTriple(battlesData.Users);
                break;
            case 4:
                WatchingTeam(battlesData.Users);
                break;
        }
    }

    /// <summary>
    /// With no target user, players are placed in list order: the first in detail slot 0 and the
    /// second in detail slot 1.
    /// </summary>
    void WatchingDual(List<GameUserData> battlesData)
    {
        PlayerInfoDetailList[0].CharDisplay.gameObject.SetActive(true);
        PlayerInfoDetailList[1].CharDisplay.gameObject.SetActive(true);

        for (int i = 0; i < battlesData.Count; i++)
        {
            SetWatchingDetailProfile(i, battlesData[i]);
        }
    }

    /// <summary>
    /// The first user gets detail slot 0. Users 1 and 2 map to compact slots 2 and 3 through i + 1.
    /// </summary>
    void WatchingTriple(List<GameUserData> battlesData)
    {
        PlayerInfoDetailList[0].CharDisplay.gameObject.SetActive(true);
        PlayerInfoList[2].CharDisplay.gameObject.SetActive(true);
        PlayerInfoList[3].CharDisplay.gameObject.SetActive(true);

        for (int i = 0; i < battlesData.Count; i++)
        {
            if (i == 0)
                SetWatchingDetailProfile(i, battlesData[i]);
            else
                SetWatchingProfile(i + 1, battlesData[i]);
        }
    }

    /// <summary>
    /// The first user in the list takes the place the target has in replay mode. That user goes to
    /// slot 0 and defines the home team; teammates go to slot 1 and the others to slots 2 and up.
    /// </summary>
    void WatchingTeam(List<GameUserData> battlesData)
    {
        for (int i = 0; i < PlayerInfoList.Count; i++)
        {
            PlayerInfoList[i].CharDisplay.gameObject.SetActive(true);
        }

        int offsetIndex = 2;
        int team = 0;
        List<GameUserData> tempList = new List<GameUserData>();
        tempList.AddRange(battlesData);
        // For example, users [A team 1, B team 2, C team 2, D team 1] give A slot 0, B slot 2, C
        // slot 3 and D slot 1.
        SetWatchingProfile(0, tempList[0]);
        team = tempList[0].Team;
        tempList.RemoveAt(0);

        for (int i = 0; i < tempList.Count; i++)
        {
            if (tempList[i].Team == team)
            {
                SetWatchingProfile(1, tempList[i]);
            }
            else
            {
                SetWatchingProfile(offsetIndex, tempList[i]);
                offsetIndex++;
            }
        }
    }

    /// <summary>
    /// There is no result in watch mode, so the crown change and win marker are hidden, and
    /// BattlePt is shown as points. The loadout loop matches SetDetailProfile but reads
    /// GameUserData's Idx and Level fields and skips the HideSlotSS check.
    /// </summary>
    void SetWatchingDetailProfile(int index, GameUserData UserInfoData)
    {
        if (PlayerInfoDetailList[index].PointFallWidth != null)
        {
            PlayerInfoDetailList[index].PointFallWidth.gameObject.SetActive(false);
        }
        if (PlayerInfoDetailList[index].WinIcon != null)
        {
            PlayerInfoDetailList[index].WinIcon.gameObject.SetActive(false);
        }

        PlayerInfoDetailList[index].NickName.text = UserInfoData.Nickname;
        PlayerInfoDetailList[index].PvpPoint.text = UserInfoData.BattlePt.ToString();
        // Applied before SetDisplay, so the character is drawn with the caller's depth already in
        // place.
        PlayerInfoDetailList[index].CharDisplay.GradeBGPanel.depth = CharDepth;
        PlayerInfoDetailList[index].CharDisplay.SetDisplay(UserInfoData.CharIdx, UserInfoData.CharLevel, UserInfoData.CostumeIdx);
        PlayerInfoDetailList[index].CharDisplay.levelLabel.text = UserInfoData.CharLevel.ToString();
        PlayerInfoDetailList[index].CharDisplay.OnInfoMethod = OnClickChar;


        CCharCardInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(UserInfoData.CharIdx, true);
        CCharSlotInfo charSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(charInfo.Grade);

        int[] OpartsSlotArray = charSlotInfo.OopartsSlot;

        for (int opartsIndex = 0; opartsIndex < 4; ++opartsIndex)
        {
            if (opartsIndex < UserInfoData.Oparts.Count)
            {
                PlayerInfoDetailList[index].OopartsList[opartsIndex].SetDisplay(UserInfoData.Oparts[opartsIndex].Idx,
                                                                UserInfoData.Oparts[opartsIndex].Level,
                                                                -99,
                                                                OpartsSlotArray[opartsIndex],
                                                                opartsIndex,
                                                                UserInfoData.CharLevel,
                                                                UserInfoData.CostumeIdx, true);
                PlayerInfoDetailList[index].OopartsList[opartsIndex].OnInfoMethod = OnOopartsInfo;
            }
            else
            {
                PlayerInfoDetailList[index].OopartsList[opartsIndex].SetLimit(OpartsSlotArray[opartsIndex], opartsIndex, UserInfoData.CharLevel);
            }

            if (opartsIndex < 3)
            {
                if (opartsIndex < UserInfoData.Heros.Count)
                {
                    PlayerInfoDetailList[index].HeroList[opartsIndex].SetDisplay(UserInfoData.Heros[opartsIndex].Idx, UserInfoData.Heros[opartsIndex].Level, true);
                    PlayerInfoDetailList[index].HeroList[opartsIndex].OnInfoMethod = OnHeroInfo;
                }
                else
                {
                    var heroSolotArray = charSlotInfo.HeroSlot;
                    PlayerInfoDetailList[index].HeroList[opartsIndex].SetLimit(heroSolotArray[opartsIndex], opartsIndex, UserInfoData.CharLevel);
                    PlayerInfoDetailList[index].HeroList[opartsIndex].OnInfoMethod = null;
                }
            }
        }
    }

    /// <summary>
    /// Compact watch-mode slot. The null checks let slots without a crown-change label or win
    /// marker be used.
    /// </summary>
    void SetWatchingProfile(int index, GameUserData UserInfoData)
    {
        PlayerInfoList[index].NickName.text = UserInfoData.Nickname;
        PlayerInfoList[index].PvpPoint.text = UserInfoData.BattlePt.ToString();
        if (PlayerInfoList[index].PointFallWidth != null)
        {
            PlayerInfoList[index].PointFallWidth.gameObject.SetActive(false);
        }
        if (PlayerInfoList[index].WinIcon != null)
        {
            PlayerInfoList[index].WinIcon.gameObject.SetActive(false);
        }
        PlayerInfoList[index].CharDisplay.GradeBGPanel.depth = CharDepth;
        PlayerInfoList[index].CharDisplay.SetDisplay(UserInfoData.CharIdx, UserInfoData.CharLevel, UserInfoData.CostumeIdx);
        PlayerInfoList[index].CharDisplay.levelLabel.text = UserInfoData.CharLevel.ToString();
        PlayerInfoList[index].CharDisplay.OnInfoMethod = OnClickChar;
    }
    #endregion
}
