/*
 * Shows an incoming rematch, team-match or friendly-match invitation as a popup with a countdown
 * bar, and sends the player's accept or reject answer. Init fills the popup through SetData and
 * starts waitReponse, which drains the bar and removes the popup when it runs out. OnClickAccept
 * and OnClickDeCline each remove the popup first and then answer according to the InviteState
 * stored by SetData, using the two user IDs saved with it. IsTouchBlock lets only the first button
 * press per setup through, and SetData clears it again.
 */
using System.Collections;
using dalmeTra.BlueMarbleM.Client.UI;
using DG.Tweening;
using UnityEngine;
using UnityHelper;
using UnityHelper.Network;

public sealed class UIRematchResponseDisplayInfo : UIItemDisplayInfo
{
    public UILabel NickNameLabel;
    public UIProgressBar LeftTimeBar;
    public UICharacterDisplayInfo OpponentDisplay;
    public DOTweenAnimation MoveTweenAnimation;

    /// <summary>
    /// Sender and receiver IDs stored by SetData and passed back unchanged in the rematch and
    /// team-invite replies.
    /// </summary>
    long sUserID;
    long rUserID;
    /// <summary>
    /// Set by the first accept or decline press so a second tap cannot send another answer; reset
    /// in SetData when the popup is set up again.
    /// </summary>
    bool IsTouchBlock = false;
    /// <summary>
    /// Chosen in SetData; it selects both the popup's styling and which reply request the buttons
    /// send.
    /// </summary>
    MatchState InviteState;

    public void OnClickAccept()
    {
        if (IsTouchBlock)
        {
            return;
        }
        IsTouchBlock = true;

        // The view that this popup's removal reveals (the top, or the one under this popup when it
        // was pushed) is marked so that it does not rebuild its contents, since a match is about to start.
        var activeList = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList;
        // Example: with three views where this popup is last, the index is Count - 2, the view
        // just under it; if another view sits above the popup, Count - 1 picks that top view.
        activeList[activeList.Count - (activeList[activeList.Count - 1] == this ? 2 : 1)].IsDontCreateContents = true;

        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, !ComUtils.IsActiveScene("Lobby"));

        switch (InviteState)
        {
            case MatchState.Rematch:
                SingletonGO<AppMGR>.Instance.GameMode = GameController.GameMode.Pvp;
                SingletonGO<AppMGR>.Instance.RequestRematchSelect(sUserID, rUserID, RequestPvpGameRematchSelect.State.ACCEPT);

                break;
            case MatchState.InviteTeam:
                SingletonGO<AppMGR>.Instance.ResponsePvpTeamInviteSelectResult(sUserID, rUserID, RequestPvpTeamInviteSEL.State.ACCEPT);
                break;
            case MatchState.Friendly:
                // The friendly acceptance is sent only while FriendAlert is false; if it is
                // already true nothing is sent, though the popup has already been removed above.
                if (!SingletonGO<UserAccount>.Instance.FriendAlert)
                {
					LobbySceneController.Instance.m_LobbyUITopMenu.m_IsClickAlert = false;
                    SingletonGO<UserAccount>.Instance.FriendAlert = true;

                    // Removing the lobby's result handler before adding it back keeps it from
                    // being registered more than once across answers.
                    MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE_RESULT, LobbySceneController.Instance.ResponseFriendBattleInviteResult);
                    MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE_RESULT, LobbySceneController.Instance.ResponseFriendBattleInviteResult);

                    RequestFriendBattleInviteResult request = new RequestFriendBattleInviteResult();
                    // For friendly matches the IDs come from the stored invitation message, not
                    // from sUserID and rUserID.
                    request.sUserID = SingletonGO<UserAccount>.Instance.FriendBattleInviteMessage.sUserID;
                    request.rUserID = SingletonGO<UserAccount>.Instance.FriendBattleInviteMessage.rUserID;
                    request.Result = RequestFriendBattleInviteResult.State.ACCEPT;
                    
                    UnityHelper.Network.PacketSend.Send(MonoSingleton<LobbyClient>.Instance.SocketClient, request);
                }
                break;
        }
    }

    public void OnClickDeCline()
    {
        if (IsTouchBlock)
        {
            return;
        }
        IsTouchBlock = true;

        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, !ComUtils.IsActiveScene("Lobby"));

        switch (InviteState)
        {
            case MatchState.Rematch:
                SingletonGO<AppMGR>.Instance.RequestRematchSelect(sUserID, rUserID, RequestPvpGameRematchSelect.State.REJECT);
                break;
            case MatchState.InviteTeam:
                SingletonGO<AppMGR>.Instance.ResponsePvpTeamInviteSelectResult(sUserID, rUserID, RequestPvpTeamInviteSEL.State.REJECT);
                break;
            case MatchState.Friendly:
                // Declining clears the stored invitation's server, room index and room key so they
                // no longer refer to the declined room.
                SingletonGO<UserAccount>.Instance.FriendAlert = false;
                SingletonGO<UserAccount>.Instance.InviteServer = -1;
                SingletonGO<UserAccount>.Instance.InviteRoomIdx = -1;
                SingletonGO<UserAccount>.Instance.InviteRoomKey = string.Empty;

                MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE_RESULT, LobbySceneController.Instance.ResponseFriendBattleInviteResult);
                MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE_RESULT, LobbySceneController.Instance.ResponseFriendBattleInviteResult);

                RequestFriendBattleInviteResult request = new RequestFriendBattleInviteResult();
                request.sUserID = SingletonGO<UserAccount>.Instance.FriendBattleInviteMessage.sUserID;
                request.rUserID = SingletonGO<UserAccount>.Instance.FriendBattleInviteMessage.rUserID;
                request.Result = RequestFriendBattleInviteResult.State.REJECT;
                
                UnityHelper.Network.PacketSend.Send(MonoSingleton<LobbyClient>.Instance.SocketClient, request);
                break;
         }
    }

    public override void OnCreate(string assetName)
    {
        base.OnCreate(assetName);
    }

    public void Init(MatchState state, long ruserid, long suserid, string snickname)
    {
        // Text entry 281 is a format string that gets the sender's nickname; the receiver ID comes
        // before the sender ID in both Init and SetData.
        SetData(state, ruserid, suserid, string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 281), snickname));

        StartCoroutine(waitReponse());
    }

    void SetData(MatchState state, long ruserid, long suserid, string descstring)
    {
        // A hidden instance is activated so a reused popup shows again.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        // Clearing the block here lets the buttons work again for the new invitation.
        IsTouchBlock = false;
        InviteState = state;
        rUserID = ruserid;
        sUserID = suserid;
        NickNameLabel.text = descstring;
        LeftTimeBar.value = 1f;

        switch (InviteState)
        {
            case MatchState.Rematch:
                nameLabel.text = "REMATCH";
                spriteSelect.spriteName = "icon_match_re";
                gradeSpriteBg.spriteName = "btn_main_pink";
                frontGradeSpriteLine.color = new Color32(255, 226, 230, 255);
                spriteNew.color = new Color32(188, 170, 157, 255);
                break;
            case MatchState.InviteTeam:
                nameLabel.text = "TEAMMATCH";
                spriteSelect.spriteName = "icon_match_team";
                gradeSpriteBg.spriteName = "btn_main_yellow";
                frontGradeSpriteLine.color = new Color32(254, 249, 223, 255);
                spriteNew.color = new Color32(221, 221, 192, 255);
                break;
            case MatchState.Friendly:
                nameLabel.text = "FRIENDLYMATCH";
                spriteSelect.spriteName = "icon_match_friendly";
                gradeSpriteBg.spriteName = "btn_main_blue";
                frontGradeSpriteLine.color = new Color32(208, 233, 245, 255);
                spriteNew.color = new Color32(125, 133, 148, 255);
                break;
        }
        MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.PlaySound("NOTICE_01", SoundInfoData.SoundType.FX);
		Config.GetVibrate();
    }

    IEnumerator waitReponse()
    {
        // The bar starts at 1 and loses 0.1 per second of frame time, so it empties after about
        // ten seconds (after 4 seconds it reads 0.6); the popup is then removed without sending
        // any answer.
        while (LeftTimeBar.value > 0f)
        {
            LeftTimeBar.value -= 0.1f * Time.deltaTime;

            yield return null;
        }

        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, !ComUtils.IsActiveScene("Lobby"));
    }
    IEnumerator waitRewind()
    {
        // Waits for the move tween's configured duration before removing the popup, so the
        // animation can finish first.
        yield return new WaitForSeconds(MoveTweenAnimation.duration);
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, !ComUtils.IsActiveScene("Lobby"));
    }
}
