/*
 * Rematch-waiting popup that shows both players' nicknames and characters and counts down a
 * progress bar; when the bar empties, the popup removes itself. While it is open, OnCreate blocks
 * all UI camera events and the back key. OnDestroy restores both and stops the countdown coroutine
 * if it is running.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client.UI;

public sealed class UI_Rematch : ViewController
{
    public List<UILabel> FixedLabelList;
    public UIProgressBar LeftTimeBar;
    public UILabel VersusNicknameLabel;
    public UILabel MyNicknameLabel;
    public UILabel OpponentNicknameLabel;

    public UICharacterDisplayInfo MyCharDisplay;
    public UICharacterDisplayInfo OpponentCharDisplay;

    public UnityEngine.Events.UnityAction ConfirmMethod;

    private Coroutine WaitCor;

    public override void OnCreate(string assetName)
    {
        base.OnCreate(assetName);

        // 컨텐츠 교체 이후 추가된 STRING_DB
        FixedLabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);	// 확인

        UICamera.ignoreAllEvents = true;
        AllowBackKey = false;
    }

    private void OnDestroy()
    {
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        if (WaitCor != null) StopCoroutine(WaitCor);
    }

    /// <summary>
    /// Index 0 fills the "my" labels and display, and index 1 fills the opponent's, so the array
    /// needs at least two entries.
    /// </summary>
    public void init(CNetPlayerInfo[] rematchinfo)
    {
        MyNicknameLabel.text = rematchinfo[0].Nickname;
        OpponentNicknameLabel.text = rematchinfo[1].Nickname;
        VersusNicknameLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 246), rematchinfo[1].Nickname);

        LeftTimeBar.value = 1;
        WaitCor = StartCoroutine(waitReponse());

        MyCharDisplay.SetDisplay(rematchinfo[0].CharacterId, rematchinfo[0].CharLevel, rematchinfo[0].CostumeIdx);
        OpponentCharDisplay.SetDisplay(rematchinfo[1].CharacterId, rematchinfo[1].CharLevel, rematchinfo[1].CostumeIdx);
    }

    IEnumerator waitReponse()
    {
        while (LeftTimeBar.value > 0)
        {
            // Draining 0.10 per second from a full bar of 1 gives roughly 10 seconds before
            // removal, whatever the frame rate.
            LeftTimeBar.value -= 0.10f * Time.deltaTime;
            yield return null;
        }

        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
    }
}
