/*
 * Displays a golden-key card popup and runs its open and close sequence. Init fills the icon,
 * labels and front and back sprites from the given card, blocks all UI input, and then starts one
 * of two coroutines on the shared CoroutineManager. The open routine plays the open clip and
 * re-enables input. It then runs an optional extra event, waits, plays the card sound and the
 * close clip. The use routine (event type 2) plays a per-player clip in reverse and then the close
 * clip. Both routines, and a click through OnClickObj, end by setting IsActionDone and returning
 * the object to the pool, so callers can poll IsActionDone.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityHelper;
using System.Collections;
using DG.Tweening;

public sealed class GameUI_GoldKey : ViewController
{
	private int nState;
	/// <summary>
	/// Card shown by Init; the open routine reads its sound index and hands it to the pass-card
	/// picker.
	/// </summary>
	private CCardBase CardAssigned;
	/// <summary>
	/// Taken from GameController's current player, not from Init's player argument.
	/// </summary>
	private CPlayer Player;

	public UISprite Srt_Icon;
	public UISprite m_front;
	public UISprite m_back;
	public UILabel lbl_Title;
	public UILabel lbl_Info;
	public UILabel lbl_Detail;
	public Animation m_Ani;

	/// <summary>
	/// Seconds the opened card stays up before closing; Init turns zero or negative into 2.
	/// </summary>
	public float closeWaitTime;
	private float deltaTime;

    /// <summary>
    /// This id and ownedCardId are only passed on to GameUI_SelectPassCard in event type 4.
    /// </summary>
    private int popupCardId = -1;
    private int ownedCardId = -1;

    /// <summary>
    /// Kept so OnClickObj can stop it; it is set only on the non-2 path of Init.
    /// </summary>
    IEnumerator coOpenCloseRoutine;
    private bool isActionDone;
    public bool IsActionDone
    {
        get { return isActionDone; }
    }

	public void Init(CPlayer player, CCardBase _card, int cardId, int haveCardId, int evtType)
	{
		UICamera.ignoreAllEvents = true;
        isActionDone = false;

        closeWaitTime = closeWaitTime <= 0 ? 2f : closeWaitTime;

        // The player argument is used only for its Index, as the owner index or in the use-routine
        // clip name.
        Player = GameController.Instance.CurrentPlayer;
        popupCardId = cardId;
        ownedCardId = haveCardId;

        CardAssigned = _card;

		if ( CardAssigned != null )
		{
			Srt_Icon.spriteName	= CardAssigned.GetSpriteIconName();
			lbl_Title.text	= CardAssigned.GetName();
			lbl_Info.text	= CardAssigned.GetDescription();
			lbl_Detail.text	= CardAssigned.GetDescriptionDetail();

            // Assumes BaseInfo is a CCardNewInfo; its Value selects both background sprites.
            int goldenKeyValue = ((CCardNewInfo)CardAssigned.BaseInfo).Value;
            m_front.spriteName	= ComUtils.GetGoldenKeyBG_Front(goldenKeyValue);
            m_back.spriteName = ComUtils.GetGoldenKeyBG_Back(goldenKeyValue);
        }

        gameObject.SetActive(true);

        // Event type 2 plays the use routine; every other value records clear condition 11 and
        // plays the open routine.
        if (evtType != 2)
        {
            Player.AddClearConditionProperty(11);
            coOpenCloseRoutine = ProcOnActivating(evtType, player.Index);
            // Started on the CoroutineManager singleton, so OnClickObj stops it there rather than
            // on this component.
            MonoSingleton<CoroutineManager>.Instance.StartCoroutine(coOpenCloseRoutine);
        }
        else 
            MonoSingleton<CoroutineManager>.Instance.StartCoroutine(coGoldCardUseRoutine(player));
	}

    /// <summary>
    /// Fills the same widgets as Init from a deck card looked up by id, but plays no animation and
    /// leaves input and IsActionDone untouched.
    /// </summary>
    public void ShowUI(int cardId)
    {
        CCardBase card = SingletonGO<CardMGR>.Instance.GetCardFromDeck(cardId);
        if (card != null)
        {
            Srt_Icon.spriteName = card.GetSpriteIconName();
            lbl_Title.text = card.GetName();
            lbl_Info.text = card.GetDescription();
            lbl_Detail.text = card.GetDescriptionDetail();

            int goldenKeyValue = ((CCardNewInfo)(card.BaseInfo)).Value;
            m_front.spriteName = ComUtils.GetGoldenKeyBG_Front(goldenKeyValue);
            m_back.spriteName = ComUtils.GetGoldenKeyBG_Back(goldenKeyValue);
        }

        gameObject.SetActive(true);
    }

	public void OnClickObj()
	{
        if (coOpenCloseRoutine != null)
            MonoSingleton<CoroutineManager>.Instance.StopCoroutine(coOpenCloseRoutine);

        isActionDone = true;

        InGamePoolManager.Recycle(gameObject, 0f);
	}

    IEnumerator ProcOnActivating(int evtType, int ownerIdx)
    {
        m_Ani.clip = m_Ani.GetClip("goldkey_open");
        m_Ani.Play();
        yield return new WaitUntil(() => !m_Ani.isPlaying);

        // Input is re-enabled only after the open clip, so clicks made during opening are ignored.
        UICamera.ignoreAllEvents = false;

        // Blocks until the extra event is done, for example until the pass card selection
        // finishes.
        yield return MonoSingleton<CoroutineManager>.Instance.StartCoroutine(AdditonalEvent(evtType));

		yield return new WaitForSeconds(closeWaitTime);

        // A SoundIdx of -1 plays no sound.
        if (CardAssigned.BaseInfo.SoundIdx != -1)
        {
            MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.Play(CardAssigned.BaseInfo.SoundIdx, SoundInfoData.SoundType.FX);
        }

        m_Ani.clip = m_Ani.GetClip("goldkey_close");
        m_Ani.Play();
        yield return new WaitUntil(() => !m_Ani.isPlaying);

        isActionDone = true;
        InGamePoolManager.Recycle(gameObject, 0f);
    }

    /// <summary>
    /// Returns at once for -1. For 3 it shows a toast with INGAMEUI string 108. For 4 it opens the
    /// pass-card picker, but only for the user player, and waits for IsSelectDone. Other values do
    /// nothing.
    /// </summary>
    IEnumerator AdditonalEvent(int evtType)
    {
        if (evtType == -1)
            yield break;

        switch (evtType)
        {
            case 3:
                string message = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 108);
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(message);
                break;
            case 4:
                if (GameController.Instance.IsUserPlayer(Player))
                {
                    GameUI_SelectPassCard selectPassCard = (GameUI_SelectPassCard)InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "GameUI_SelectPassCard", true);
                    if (selectPassCard != null)
                        selectPassCard.Init(CardAssigned, popupCardId, ownedCardId);

                    yield return new WaitUntil(() => selectPassCard.IsSelectDone == true);
                }
                break;
        }
    }

    IEnumerator coGoldCardUseRoutine(CPlayer player)
    {
        // The index is 1-based in the clip name: player.Index 0 gives "goldkey_1p".
        string closeAniName = string.Format("goldkey_{0}p", player.Index + 1);
        m_Ani.ReversePlay(closeAniName);
        yield return new WaitUntil(() => m_Ani.isPlaying == false);
        m_Ani.PlayForward("goldkey_close");
        yield return new WaitUntil(() => m_Ani.isPlaying == false);

        isActionDone = true;
        UICamera.ignoreAllEvents = false;

        InGamePoolManager.Recycle(gameObject, 0f);
    }
}
