/*
 * Fills a friend cell in the team invite list. SetDisplayTeamInvite stores the friend and the
 * click callback, then writes the nickname and a PvP stage grade. It then branches on the friend's
 * sType: a FRIEND shows a character card, and an SNS friend shows a downloaded profile picture.
 * EventButton1 is rewired so a click runs OnClickEvent, which hands the stored Friend back to the
 * callback. The cell can be reused, because each call overwrites FriendInfo and VoidMethod and
 * clears the button's earlier delegates.
 */
using UnityEngine;

using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// 프레임웍 단위 : UI - Display Info
/// </summary>
public sealed class UIFriendDisplayInfo : UIItemDisplayInfo
{

    public UISprite RequestCancel;//초청 취소 표시
    public UITexture FaceBookProFileImage;//페북 이미지
    public UISprite RequestFriendMatchSprite;
    public UILabel RequestFriendMatchLabel;//친선 경기 요청

    public UILabel LastAccessLabel;//공통

    public UISprite LogOnOffSprite;//팀용
    public UILabel LogOnOffLabel;//팀용

    //PvP 등급 //PvP 책갈피
    public UILabel ArenaGradeLabel;
    //PvP 포인트
    public UILabel PvpPointLabel;

    //포인트 선물
    public UISprite SendBalloonBGSprite;
    public UISprite SendBalloonSprite;
    public UILabel SendBalloonLeftTimeLabel;

    public UIEventTrigger EventButton1;
    public UIEventTrigger EventButton2;
    public UIEventTrigger EventButton3;

    public UISprite NationSprite;

    /// <summary>
    /// Written by SetDisplayTeamInvite and read by OnClickEvent, so the callback always receives
    /// the friend this cell displayed last.
    /// </summary>
    Friend FriendInfo;
    OnMethod<Friend> VoidMethod;

    /// <summary>
    /// 친구 2차정보 (전투력, 캐릭터)
    /// </summary>
    /// <param name="friend"></param>
    /// <param name="onMethod"></param>
    public void SetDisplayTeamInvite(Friend friend, int depth, OnMethod<Friend> onMethod)
    {
        this.AllowBackKey = true;

        VoidMethod = onMethod;
        FriendInfo = friend;

        this.nameLabel.text = friend.nickname;

        //등급
        CPvpChaperInfo chapterInfo = TableMGR.Instance.GetPvPChapterNameByID(AppMGR.Instance.PvpInfo.chapterId);
        // The stage is looked up in the local player's current PvP chapter from AppMGR, not in the
        // friend's chapter, using the friend's battlePoint. The label is a prefix string followed
        // by that stage's StageLV.
        CPvpStageInfo stageInfo = TableMGR.Instance.GetPvpStageInfoByChapterId(chapterInfo.ChapterID, friend.battlePoint);
        this.ArenaGradeLabel.text = StrMGR.Instance.GetString(Category.OUTGAMEUI, 144) + stageInfo.StageLV;

        this.wearSprite.gameObject.SetActive(false);
        this.SendBalloonLeftTimeLabel.gameObject.SetActive(false);

        if (NationSprite != null)
        {
            // A nation with no table entry leaves the sprite name as it was on earlier use.
            CountryCodeData.CountryCodeInfo initInfo = TableMGR.Instance.CountryCodeData.FindFromNation(friend.Nation);

            if (initInfo != null)
            {
                NationSprite.spriteName = initInfo.IconName;
            }
        }

        // Any sType other than FRIEND or SNS skips both branches, so neither the card nor the
        // profile picture is reconfigured.
        switch (friend.sType)
        {
            case (int)Global.FriendType.FRIEND:
                {
                    // RootPanel sits one above the given depth and GradeBGPanel two above it, so
                    // the grade background draws on top of the card. For example, depth 10 gives
                    // 11 and 12.
                    RootPanel.depth = depth + 1;
                    GradeBGPanel.depth = depth + 2;

                    RootPanel.gameObject.SetActive(true);
                    FaceBookProFileImage.gameObject.SetActive(false);

                    CCharCardInfo info = TableMGR.Instance.GetCharCardInfoByIdx(friend.charIdx, true);

                    if (info != null)
                    {
                        // All four sprite names share the lower-cased grade string from
                        // CharacterGradeConverter. The front frame name adds a trailing 2 after
                        // that string.
                        gradeSprite.spriteName = "grade_" + TableMGR.Instance.CharacterGradeConverter(info.Grade).ToLower();
                        gradeSpriteBg.spriteName = "img_character_bg_grade_" + TableMGR.Instance.CharacterGradeConverter(info.Grade).ToLower();
                        gradeSpriteLine.spriteName = "img_character_frame_grade_" + TableMGR.Instance.CharacterGradeConverter(info.Grade).ToLower();
                        frontGradeSpriteLine.spriteName = string.Format("{0}{1}2", "img_character_frame_grade_", TableMGR.Instance.CharacterGradeConverter(info.Grade).ToLower());

                        CostumeDataInfo costume = TableMGR.Instance.CostumeData.FindFromCostumeIdx(info.CostumeIdx);
                        if (costume != null)
                        {
                            // The icon bundle name depends on the costume's resource index, equip
                            // grade and equip type plus the card's own grade. Without a costume
                            // row, iconTexture keeps whatever texture it had.
                            string bundleName = TableMGR.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costume.CostumeResIdx, (Global.GradeIdx)costume.EquipGrade, costume.EquipType, (Global.GradeIdx)info.Grade);
                            iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(bundleName);
                        }

                        gradeSprite.gameObject.SetActive(true);
                        gradeSpriteBg.gameObject.SetActive(true);
                        gradeSpriteLine.gameObject.SetActive(true);
                        this.iconTexture.gameObject.SetActive(true);
                    }


                    break;
                }
            case (int)Global.FriendType.SNS:
                {
                    // For SNS friends the card root is hidden and the profile picture takes its
                    // place.
                    this.RootPanel.gameObject.SetActive(false);
                    SetSNSProfile(friend.pfImg);
                }
                break;
        }

        //팀 정보 초기화
        FXHaveObj.gameObject.SetActive(false);
        FXCollaboObj.gameObject.SetActive(false);

        // Both branches use the same string. Korean puts it in RequestFriendMatchLabel and every
        // other language puts it in ExpLabel, and only the filled label is left visible.
        if (dalmeTra.BlueMarbleM.Client.AppSettings.Instance.CurrentLanguage == dalmeTra.BlueMarbleM.Client.AppSettings.eSupportLanguage.kr)
        {
            RequestFriendMatchLabel.text = StrMGR.Instance.GetString(Category.OUTGAMEUI2, 139);
            RequestFriendMatchLabel.gameObject.SetActive(true);
            ExpLabel.gameObject.SetActive(false);
        }
        else
        {
            ExpLabel.text = StrMGR.Instance.GetString(Category.OUTGAMEUI2, 139);
            RequestFriendMatchLabel.gameObject.SetActive(false);
            ExpLabel.gameObject.SetActive(true);
        }

        LastAccessLabel.gameObject.SetActive(false);

        EventDelegate EventButton1EventDelegate = new EventDelegate(this, "OnClickEvent");
        // Clearing before adding means a reused cell fires once per click and only for the latest
        // friend.
        EventButton1.onClick.Clear();
        EventButton1.onClick.Add(EventButton1EventDelegate);
    }

    /// <summary>
    /// The argument is a user id, not a URL. The raw id is kept, the id is embedded in a picture
    /// URL, and ComUtils builds the temp download path from both.
    /// </summary>
    void SetSNSProfile(string URL)
    {
        string UserJID = URL;
        URL = string.Format("https://graph.facebook.com/{0}/picture?type=normal", URL);
        string TempPath = ComUtils.GetTempFullPath(URL, UserJID);

        gradeSprite.gameObject.SetActive(false);
        gradeSpriteBg.gameObject.SetActive(false);
        iconTexture.gameObject.SetActive(false);

        RequestFriendMatchSprite.gameObject.SetActive(false);
        LastAccessLabel.gameObject.SetActive(false);

        gradeSpriteLine.spriteName = "img_item_frame";
        // NetworkMGR is given the URL, the temp path and the target texture. The frame falls back
        // to the plain item frame because the grade visuals are hidden above.
        NetworkMGR.Instance.DownloadTexture(URL, TempPath, FaceBookProFileImage);
        FaceBookProFileImage.gameObject.SetActive(true);
    }

    public void OnClickEvent()
    {
        // Does nothing until SetDisplayTeamInvite has supplied a callback.
        if (VoidMethod != null)
            VoidMethod(FriendInfo);
    }
}
