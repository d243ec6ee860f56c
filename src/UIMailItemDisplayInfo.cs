/*
 * Shows a team-invite entry for a friend in a mail-style list item. SetDisplayTeamInvite stores
 * the friend and callback and fills the name, nation and battle point. It also shows the stage
 * level that matches that battle point in the current PvP chapter. It then draws either a
 * character portrait or an SNS profile image, depending on the friend's sType. A click on the
 * event trigger reaches OnClickEvent, which passes the stored friend back to the callback.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using System;

using UnityEngine;

public sealed class UIMailItemDisplayInfo : UIItemDisplayInfo
{
    public UITexture SenderSocialIcon;
    public UITexture SenderIcon;
    public UISprite SenderSystemIcon;
    public UISprite SenderSocialGradeLine;
    public UISprite SenderSocialGradeBg;
    public UISprite SenderSocialGrade;
    public UISprite SenderSocialFrontGradeLine;
    public UILabel SenderName;
    public UILabel MailInfo;
    public UILabel LeftTime;
    public UISprite ItemGradeChar;
    public UITexture ItemIcon_Char;
    public UISlider Gauge;
    public UIUserData UIData;

    public UILabel BattlePointLabel;
    public UILabel ArenaNameLabel;

    public UIPanel SendIconPanel;
    public UIPanel SendIconGradeBGPanel;

    public UISprite NationSprite;

    public long UserID;

    private Friend FriendInfo;

    /// <summary>
    /// Callback set by SetDisplayTeamInvite; OnClickEvent skips it when it is null.
    /// </summary>
    private UIItemDisplayInfo.OnMethod<Friend> VoidMethod;

    /// <summary>
    /// depth places the character portrait panels above the caller's panel: the root goes at
    /// depth+1 and the grade background at depth+2.
    /// </summary>
    public void SetDisplayTeamInvite(Friend friend, int depth, UIItemDisplayInfo.OnMethod<Friend> onMethod)
    {
        AllowBackKey = true;

        VoidMethod = onMethod;
        FriendInfo = friend;

        nameLabel.text = friend.nickname;

        CPvpChaperInfo cPvpChaperInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);
        // The stage level comes from the chapter currently held in AppMGR together with the
        // friend's battle point.
        CPvpStageInfo cPvpStage = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(cPvpChaperInfo.ChapterID, friend.battlePoint);

        wearSprite.gameObject.SetActive(false);
        SenderName.gameObject.SetActive(false);
        LeftTime.gameObject.SetActive(false);
        Gauge.gameObject.SetActive(false);
        Adventure.gameObject.SetActive(true);
        uiEventTrigger.gameObject.SetActive(true);

        AdventureLabel.gameObject.SetActive(true);
        ExpLabel.gameObject.SetActive(true);

        AdventureLabel.text = friend.battlePoint.ToString(); 
        ExpLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, (int)COMMON.TEAM_INVITE_EX01) + cPvpStage.StageLV.ToString();

        // NationSprite is optional on the prefab, and an unknown nation leaves the sprite
        // unchanged.
        if (NationSprite != null)
        {
            CountryCodeData.CountryCodeInfo CountryCodeInfo = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(friend.Nation);

            if (CountryCodeInfo != null)
            {
                NationSprite.spriteName = CountryCodeInfo.IconName;
            }
        }

        // sType 1 draws a character card portrait and 3 draws an SNS profile; any other value
        // leaves the portrait widgets as they were.
        switch (friend.sType)
        {
            case 1: //캐릭터
                {
                    RootPanel.depth = depth + 1;
                    GradeBGPanel.depth = depth + 2;

                    RootPanel.gameObject.SetActive(true);
                    ItemIcon_Char.gameObject.SetActive(false);

                    CCharCardInfo cCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(friend.charIdx);

                    if (cCharCardInfo != null)
                    {
                        // All four grade sprites take the converted, lower-cased grade name as
                        // suffix, and the front frame appends 2.
                        gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cCharCardInfo.Grade).ToLower();
                        gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cCharCardInfo.Grade).ToLower();
                        gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cCharCardInfo.Grade).ToLower();
                        frontGradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cCharCardInfo.Grade).ToLower() + "2";

                        // The icon changes only when the costume row exists.
                        CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(cCharCardInfo.CostumeIdx);

                        if (costumeData != null)
                        {
                            string iconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeData.CostumeResIdx, (GradeIdx)costumeData.EquipGrade, costumeData.EquipType, (GradeIdx)cCharCardInfo.Grade);
                            iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconStr);
                        }

                        gradeSprite.gameObject.SetActive(true);
                        gradeSpriteBg.gameObject.SetActive(true);
                        gradeSpriteLine.gameObject.SetActive(true);

                        iconTexture.gameObject.SetActive(true);
                    }
                }
                break;
            case 3: // SNS Profile
                {
                    RootPanel.gameObject.SetActive(false);

                    SetSNSProfile(friend.pfImg);
                }
                break;
        }

        MailInfo.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, (int)SIC.TEAM_INFO_INTEVIEW_ME);

        LimitLabel.gameObject.SetActive(false);

        // The handler is bound by method name, so the string must match OnClickEvent; clearing
        // first stops repeated setups from adding duplicate handlers.
        EventDelegate onEventClick = new EventDelegate(this, "OnClickEvent");
        uiEventTrigger.onClick.Clear();
        uiEventTrigger.onClick.Add(onEventClick);
    }

    /// <summary>
    /// URL arrives as a profile id. The raw id and the formatted picture URL together give the
    /// local cache path, and the download is written into ItemIcon_Char.
    /// </summary>
    private void SetSNSProfile(string URL)
    {
        string tempURL = URL;
        URL = string.Format("https://graph.facebook.com/{0}/picture?type=normal", URL);

        string texPath = ComUtils.GetTempFullPath(URL, tempURL);

        // Grade widgets are hidden because a profile picture has no grade; only the plain item
        // frame remains.
        gradeSprite.gameObject.SetActive(false);
        gradeSpriteBg.gameObject.SetActive(false);
        iconTexture.gameObject.SetActive(false);
        LimitLabel.gameObject.SetActive(false);

        gradeSpriteLine.spriteName = "img_item_frame";
        SingletonGO<NetworkMGR>.Instance.DownloadTexture(URL, texPath, ItemIcon_Char);

        ItemIcon_Char.gameObject.SetActive(true);
    }

    public void OnClickEvent()
    {
        if (VoidMethod != null)
        {
            VoidMethod(FriendInfo);
        }
    }
}
