/*
 * Runs a timed screen where each player picks one deck card, then shows the picks. Init registers
 * the confirm-packet handler, turns the "Decks" parameter into DeckInfo entries, fills the card
 * slots, and starts a 30-second countdown that asks for an automatic pick when it runs out.
 * Clicking a card sends a pick request. Each confirm response marks the picked cards and stops the
 * countdown once the local user's pick appears. When a response lists as many users as there are
 * players, the handler unregisters itself, plays the result animation and sets Finished, which
 * OnDisable's unregistering also guards.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Collections;
using UnityHelper;



public sealed class GameUI_SelectMudo : ViewController
{
    #region Property
    public GameObject bg;
    public GameObject rootCommonUI;
    public GameObject rootTimeCount;
    public GameObject rootInfoSelectTab;
    public GameObject rootSelectCard;
    public GameObject rootResultCard;
    public UIGrid selectCardGrid;
    public UILabel whatToDoTxt;
    public UILabel timeCountDown;
    public UIProgressBar progressbar;
    public Animation resultCardAni;
    public List<UIToggle> selectInfoToggle;
    public List<ItemUI_MudoDetailCard> selectCards;
    public List<ItemUI_MudoCard> resultCards;

    /// <summary>
    /// Read from "SelectType" in ParseParam and sent only with the automatic pick request when the
    /// countdown expires; it stays -1 until Init runs.
    /// </summary>
    private int selectType = -1;
    /// <summary>
    /// Holds the running countdown so the confirm handler can stop that same instance; it is nulled
    /// when the countdown ends or is stopped, so it is stopped at most once.
    /// </summary>
    private IEnumerator coTimeCountDown = null;
    /// <summary>
    /// Drives the progress bar from 1 to 0; kept so that a new countdown can kill one that is still
    /// playing.
    /// </summary>
    private Tween timeCntDownTween = null;

    /// <summary>
    /// Becomes true only at the end of coShowSelectedCards, after the result animation; Init resets
    /// it.
    /// </summary>
    public bool Finished { get; private set; }
    /// <summary>
    /// Holds one entry per "Decks" element, in order; entry i is shown in selectCards[i].
    /// </summary>
    public List<ItemUI_MudoCard.DeckInfo> deckInfoList;

    void OnDisable()
    {
        GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_MUDOCHAR_CONFIRM, RecvSelectMudoCharConfirm);
    }
    #endregion

    #region Public Func

    /// <summary>
    /// ParseParam must run before Init_UI, because Init_UI decides from deckInfoList.Count which
    /// slots to show.
    /// </summary>
    public void Init(IDictionary<string, JToken> param)
    {
        deckInfoList = new List<ItemUI_MudoCard.DeckInfo>();
        Finished = false;
        GameClient.Instance.AddPacketEventListener(ResponsePacketDefine.SELECT_MUDOCHAR_CONFIRM, RecvSelectMudoCharConfirm);

        ParseParam(param);
        Init_UI();
        SetInfoToggle();
    }

    private void ParseParam(IDictionary<string, JToken> param)
    {
        selectType = Convert.ToInt32(param["SelectType"]);

        // Without "Decks" or with an empty list, deckInfoList stays empty and Init_UI hides every
        // slot.
        if (!param.ContainsKey("Decks"))
            return;

        IList decks = (IList)param["Decks"];
        if (decks.Count == 0)
            return;

        for (int i = 0; i < decks.Count; ++i)
        {
            ItemUI_MudoCard.DeckInfo info = new ItemUI_MudoCard.DeckInfo();
            IDictionary<string, JToken> deck = (IDictionary<string, JToken>)decks[i];
            // DeckIdx is the key later used to match confirm-packet entries back to a card slot.
            int charIdx = Convert.ToInt32(deck["CharIdx"]);
            int charGrade = Convert.ToInt32(deck["CharGrade"]);
            int charLevel = Convert.ToInt32(deck["CharLevel"]);
            int deckIdx = Convert.ToInt32(deck["DeckIdx"]);

            Dictionary<string, int> charInfo = new Dictionary<string, int>();
            charInfo.Add("charIdx", charIdx);
            charInfo.Add("charLevel", charLevel);
            charInfo.Add("charGrade", charGrade);

            // Oparts and Heros are each parsed into two parallel arrays, where index j of the Idx
            // array pairs with index j of the level array; for example
            // [{Idx:5,Level:2},{Idx:9,Level:1}] gives {5,9} and {2,1}. An empty list gives empty
            // arrays.
            IList opart = (IList)deck["Oparts"];
            List<int> opartIdxList = new List<int>();
            List<int> opartLvList = new List<int>();

            if (opart.Count > 0)
            {
                for (int j = 0; j < opart.Count; j++)
                {
                    IDictionary<string, JToken> item = (IDictionary<string, JToken>)opart[j];
                    int opartIdx = Convert.ToInt32(item["Idx"]);
                    int opartLevel = Convert.ToInt32(item["Level"]);
                    opartIdxList.Add(opartIdx);
                    opartLvList.Add(opartLevel);
                }
            }

            IList hero = (IList)deck["Heros"];
            List<int> heroIdxList = new List<int>();
            List<int> heroLvList = new List<int>();

            if (hero.Count > 0)
            {
                for (int j = 0; j < hero.Count; j++)
                {
                    IDictionary<string, JToken> item = (IDictionary<string, JToken>)hero[j];
                    int heroIdx = Convert.ToInt32(item["Idx"]);
                    int heroLv = Convert.ToInt32(item["Level"]);
                    heroIdxList.Add(heroIdx);
                    heroLvList.Add(heroLv);
                }
            }

            info.deckIdx = deckIdx;
            info.charinfo = charInfo;
            info.oopartsIdx = opartIdxList.ToArray();
            info.oopartsLevel = opartLvList.ToArray();
            info.heroSkillIdx = heroIdxList.ToArray();
            info.heroSkillLevel = heroLvList.ToArray();

            deckInfoList.Add(info);
        }
    }

    private void Init_UI()
    {
        rootResultCard.SetActive(false);

        bool isNextUser = GameController.Instance.IsNextUser(UserAccount.Instance.UserInfo.UserId);

        // Slots beyond the deck count are hidden, so with 3 slots and 2 decks slot 2 is hidden.
        // Only filled slots get the click handler.
        for (int i = 0; i < selectCards.Count; ++i)
        {
            if (i >= deckInfoList.Count)
            {
                selectCards[i].rootObj.SetActive(false);
            }
            else
            {
                selectCards[i].ShowUI(deckInfoList[i]);
                selectCards[i].SetEvent(null, OnClickCard, null);
            }
        }

        ShowInfo(ItemUI_MudoDetailCard.INFOTYPE.DEFAULT);
        // Runs after slots are filled or hidden, so the grid lays out the final set.
        selectCardGrid.Reposition();

        // The enumerator is stored before starting, so RecvSelectMudoCharConfirm can stop this
        // exact instance.
        coTimeCountDown = coShowTimeCountDown();
        CoroutineManager.Instance.StartCoroutine(coTimeCountDown);
        whatToDoTxt.text = StrMGR.Instance.GetString(Category.INGAMEUI, 189);
        
        bg.SetActive(true);
        rootCommonUI.SetActive(true);
        rootInfoSelectTab.SetActive(true);
        rootSelectCard.SetActive(true);

        // For the next user, every card gets HoldTouchAct with the same holdTime, and the
        // instruction text and toast are formatted with that value, so all three show 2.
        if (isNextUser)
        {
            float holdTime = 2f;

            for (int i = 0; i < selectCards.Count; ++i)
            {
                selectCards[i].HoldTouchAct(holdTime);
            }

            CoroutineManager.Instance.StartCoroutine(coChangeWhatToDoTxt(holdTime));
            ViewControllerMGR.Instance.ShowToast(string.Format(StrMGR.Instance.GetString(Category.INGAMEUI, 188), holdTime));
        }
    }
    #endregion Public Func
    #region Function
    private void End()
    {
        Finished = true;
    }

    /// <summary>
    /// Shows string 187 formatted with delay, then restores string 189, the same text Init_UI set.
    /// </summary>
    IEnumerator coChangeWhatToDoTxt(float delay)
    {
        whatToDoTxt.text = string.Format(StrMGR.Instance.GetString(Category.INGAMEUI, 187), delay);
        yield return new WaitForSeconds(delay);
        whatToDoTxt.text = StrMGR.Instance.GetString(Category.INGAMEUI, 189);

        yield return null;
    }

    /// <summary>
    /// The label counts 30 down to 1, one step per second: i=0 shows 30 and i=29 shows 1. After the
    /// last wait, about 30 seconds in, the auto-pick request is sent unless the coroutine was
    /// stopped first.
    /// </summary>
    IEnumerator coShowTimeCountDown()
    {
        progressbar.value = 1f;

        // Killing with false leaves the old tween where it is instead of completing it, so two
        // tweens never both write progressbar.value.
        if (timeCntDownTween != null && timeCntDownTween.IsPlaying())
        {
            timeCntDownTween.Kill(false);
        }

        rootTimeCount.gameObject.SetActive(true);
        // The tween runs linearly from 1 to 0 over 30 seconds, matching the 30 one-second label
        // steps.
        timeCntDownTween = DOTween.To(() => progressbar.value, setTime => progressbar.value = setTime, 0f, 30f).SetEase(Ease.Linear);

        for (int i = 0; i < 30; ++i)
        {
            timeCountDown.text = string.Format(StrMGR.Instance.GetString(Category.INGAMEUI, 130), 30 - i);

            yield return new WaitForSeconds(1f);
        }

        PacketSend.ReqAutoSelectMudoChar(selectType);

        coTimeCountDown = null;
        rootTimeCount.gameObject.SetActive(false);

        yield return null;
    }

    /// <summary>
    /// The touch block stays on until a confirm arrives; the handler then turns it off on every
    /// slot.
    /// </summary>
    public void OnClickCard(ItemUI_MudoCard card)
    {
        card.uiTouchBlock.SetActive(true);
        PacketSend.ReqSelectMudoChar(card.deckInfo.deckIdx);
    }
    /// <summary>
    /// 마루도 선택완료 정보 받기
    /// </summary>
    public void RecvSelectMudoCharConfirm(PacketEvent packetEvent)
    {
        for (int j = 0; j < selectCards.Count; ++j)
        {
            selectCards[j].uiTouchBlock.SetActive(false);
        }

        var result = packetEvent.GetIntegerValue("Result");

        // A Result of 0 only shows toast 191; the Users list is still processed afterwards.
        if (result == 0)
        {
            ViewControllerMGR.Instance.ShowToast(StrMGR.Instance.GetString(Category.INGAMEUI, 191));
        }
        
        var param = packetEvent.Param;
        IList users = (IList)param["Users"];

        if (users.Count == 0)
            return;

        // With 2 players, a response listing 1 user only marks that card, while one listing 2
        // users also fills the result cards and finishes the screen.
        bool allUsersChoice = users.Count == GameController.Instance.Players.Count;

        for (int i = 0; i < users.Count; i++)
        {
            IDictionary<string, JToken> user = (IDictionary<string, JToken>)users[i];
            long userId = (long)user["UserId"];
            int deckIdx = Convert.ToInt32(user["DeckIdx"]);

            bool isMe = userId == UserAccount.Instance.UserInfo.UserId;

            // Entries whose DeckIdx matches no slot are skipped.
            ItemUI_MudoCard card = selectCards.Find(item => item.deckInfo.deckIdx == deckIdx);

            if (card == null)
            {
                continue;
            }

            card.IsSelected(true);

            if(allUsersChoice)
            {
                // The local user's deck goes to resultCards[0] and any other user's deck to
                // resultCards[1], so with several other users the last one listed wins.
                ItemUI_MudoCard resultCard = isMe ? resultCards[0] : resultCards[1];

                resultCard.ShowUI(card.deckInfo);
                resultCard.IsSelected(false);
            }
            
            // 마루도를 선택하면 자동으로 마루도를 선택하게하는 코루틴을 종료한다.
            if (isMe && coTimeCountDown != null)
            {
                CoroutineManager.Instance.StopCoroutine(coTimeCountDown);
                coTimeCountDown = null;
                rootTimeCount.gameObject.SetActive(false);
            }
        }

        // The handler is removed so that later confirms cannot change the result cards while they
        // are shown.
        if (allUsersChoice)
        {
            GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_MUDOCHAR_CONFIRM, RecvSelectMudoCharConfirm);
            CoroutineManager.Instance.StartCoroutine(coShowSelectedCards());
        }
    }

    /// <summary>
    /// Hides the timer and tabs, waits 0.25 s, swaps the select root for the result root, plays the
    /// animation, waits until it stops, waits 0.25 s more, and then sets Finished.
    /// </summary>
    IEnumerator coShowSelectedCards()
    {
        rootTimeCount.SetActive(false);
        rootInfoSelectTab.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        rootSelectCard.SetActive(false);
        rootResultCard.SetActive(true);
        resultCardAni.Play();

        yield return new WaitWhile(OnPlayingAni);
        yield return new WaitForSeconds(0.25f);

        End();

        // Returns resultCardAni.isPlaying; WaitWhile polls it once per frame.
        bool OnPlayingAni()
        {
            bool isPlaying = true;
            return resultCardAni.isPlaying == isPlaying;
        }
    }

    /// <summary>
    /// Each toggle i gets a delegate that calls ShowInfo by name, with a parameter built by
    /// setParamater from i and the INFOTYPE type.
    /// </summary>
    private void SetInfoToggle()
    {
        for (int i = 0; i < selectInfoToggle.Count; ++i)
        {
            EventDelegate del = new EventDelegate(this, "ShowInfo");
            del.parameters[0] = setParamater(i, typeof(ItemUI_MudoDetailCard.INFOTYPE));

            selectInfoToggle[i].onChange.Add(del);
        }
    }

    /// <summary>
    /// Acts only when the toggle raising the change, UIToggle.current, is in the list and now on; a
    /// toggle turning off does nothing. It then applies infoType to every slot, hidden ones
    /// included.
    /// </summary>
    public void ShowInfo(ItemUI_MudoDetailCard.INFOTYPE infoType)
    {        
        for (int i = 0; i < selectInfoToggle.Count; ++i)
        {
            if (UIToggle.current == selectInfoToggle[i] && selectInfoToggle[i].value)
            {
                for (int j = 0; j < selectCards.Count; ++j)
                {
                    selectCards[j].ShowInfo(infoType);
                }

                break;
            }
        }
    }    
    #endregion Function
}
