/*
 * Runs a two-player hero-pick screen. Init finds the local player and the opponent, reads hero
 * groups from the parameter dictionary, registers the confirm-packet listener and starts coStart
 * through CoroutineManager. coStart first reveals the basic hero pair. For each group it then
 * fills two cards and waits until OnClickCard, or the 15-second countdown picking at random, sets
 * userSelected. The pick on the last group sends a request. RecvSelectCharSkillConfirm fills both
 * card lists from the reply and sets finishDataRecv, which coShowSelectedCards waits on before
 * revealing every pair and setting Finished.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;
using DG.Tweening;

public sealed class GameUI_SelectHero : ViewController
{
    [SerializeField] private GameObject background;
    [SerializeField] private GameObject common;

    public UILabel Title;
    public UILabel whatToDoTxt;
    public UILabel timeCountDown;
    public UIProgressBar progressbar;
    public GameObject rootObj_heroSkillList;
    /// <summary>
    /// Skill panels indexed by reveal order; coShowHeroSkillInfo(order) reads this list and
    /// cardInfoList_Left with the same index, so it needs an entry for every card revealed.
    /// </summary>
    public List<UIHeroDisplayInfo> heroSkillList_Left;
    public List<UIHeroDisplayInfo> heroSkillList_Right;
    public GameObject rootObj_heroSelectList;
    /// <summary>
    /// The two clickable cards: index 0 is the left card (tag 1) and index 1 the right card (tag
    /// 2); Init_UI and coStart index [0] and [1] directly.
    /// </summary>
    public List<UIHeroDisplayInfo> heroSelectList;
    public GameObject rootObj_TimeCountDown;

    /// <summary>
    /// Read from "BasicHeroIdx" and shown on both sides as the first pair.
    /// </summary>
    private int basicHeroIdx = -1;

    private CPlayer player_user;
    private CPlayer player_enemy;

    /// <summary>
    /// Hero currently shown on each select card, assigned by SetUIDataToHeroSelect and read by
    /// OnClickCard to decide which index to send.
    /// </summary>
    private CCharHeroInfo cardInfo_Left;
    private CCharHeroInfo cardInfo_Right;
    /// <summary>
    /// Set from the server reply for the matching player; the same object is appended to the side's
    /// card list.
    /// </summary>
    private CCharHeroInfo nextCardInfo_Left;
    private CCharHeroInfo nextCardInfo_Right;
    /// <summary>
    /// Element 0 is the basic hero added by Init_UI; heroes confirmed by the reply are appended
    /// after it unless the same object is already present.
    /// </summary>
    private List<CCharHeroInfo> cardInfoList_Left;
    private List<CCharHeroInfo> cardInfoList_Right;

    /// <summary>
    /// Index of the group on screen, -1 until the coStart loop begins; OnClickCard compares it with
    /// the last group index.
    /// </summary>
    private int groupCnt = -1;
    private List<HeroGroup> heroGroupList;

    public enum CARD_SIDE
    {
        LEFT = 0,
        RIGHT = 1
    }

    /// <summary>
    /// One round of choice; coStart reads heros[0] and heros[1], so each group must hold at least
    /// two entries.
    /// </summary>
    public struct HeroGroup
    {
        public int groupIdx;
        public List<HeroesData> heros;

        [System.Serializable]
		public class HeroesData
		{
			public int HeroIdx;
			public int HeroLevel;
		}
    }

    /// <summary>
    /// Reset per group; holds coStart at its WaitUntil and blocks further clicks once set.
    /// </summary>
    private bool userSelected = false;
    /// <summary>
    /// Set only by the reply handler; coShowSelectedCards waits on it before revealing cards.
    /// </summary>
    private bool finishDataRecv = false;
    /// <summary>
    /// One entry per click, so entry n belongs to group n as long as every earlier group got
    /// exactly one click.
    /// </summary>
    private List<int> sendHeroIdx;

    /// <summary>
    /// Kept so they can be stopped, or checked for null to avoid starting a second reveal.
    /// </summary>
    IEnumerator coStartSelectCard;
    IEnumerator coShowCardInfoList;
    IEnumerator coTimeCountDown;
    Tween timeCntDownTween;
    
    /// <summary>
    /// Removes the listener so a disabled view gets no confirm packets; the handler also removes
    /// itself, so removal may run twice.
    /// </summary>
    private void OnDisable()
    {
        GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL_CONFIRM, RecvSelectCharSkillConfirm);
    }

    /// <summary>
    /// False from Init until End runs after the reveal; set only inside this class.
    /// </summary>
    public bool Finished
    {
        private set;
        get;
    }

    /// <summary>
    /// Needs GameController.Players to contain the local player and at least one other. The
    /// listener is registered before parsing so a reply is handled from then on.
    /// </summary>
    public void Init(IDictionary<string, JToken> param)
    {
        Finished = false;

        var user_enemy = new List<CPlayer>();
        user_enemy.AddRange(GameController.Instance.Players);

        var uid = SingletonGO<UserAccount>.Instance.UserInfo.UserId;

        // Taking the local player out of the copy leaves the opponent first, so with two players
        // user_enemy[0] is the other player.
        user_enemy.Remove(GameController.Instance.GetPlayerByTurn(uid));

        player_user = GameController.Instance.GetPlayerByTurn(uid);
        player_enemy = user_enemy[0];
        
        userSelected = false;
        nextCardInfo_Left = null;
        nextCardInfo_Right = null;
        cardInfoList_Left = new List<CCharHeroInfo>();
        cardInfoList_Right = new List<CCharHeroInfo>();
        sendHeroIdx = new List<int>();
        heroGroupList = new List<HeroGroup>();

        GameClient.Instance.AddPacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL_CONFIRM, RecvSelectCharSkillConfirm);
        
        ParseParam(param);

        Init_UI();
    }

    /// <summary>
    /// "BasicHeroIdx" must be present. Without "Heros" the group list stays empty, and coStart then
    /// skips selection and sends an empty pick. Groups are kept in received order, each holding its
    /// "GrpIdx" and a list of HeroIdx/HeroLevel pairs.
    /// </summary>
    void ParseParam(IDictionary<string, JToken> param)
    {
        basicHeroIdx = System.Convert.ToInt32(param["BasicHeroIdx"]);

        if( param.ContainsKey("Heros") == false )
            return;

        var heroGroups = (IList)param["Heros"];

        if(heroGroups.Count > 0)
        {
            for(int i=0; i<heroGroups.Count; i++)
            {
                var group = (IDictionary<string, JToken>)heroGroups[i];

                HeroGroup heroGroup = new HeroGroup();

                heroGroup.groupIdx = System.Convert.ToInt32(group["GrpIdx"]);
                heroGroup.heros = new List<HeroGroup.HeroesData>();

                var heroIds = (IList)group["Heros"];

                if(heroIds.Count > 0)
                {
                    for(int j=0; j<heroIds.Count; j++)
                    {
                        var data = (IDictionary<string, JToken>)heroIds[j];
                        int heroIdx = System.Convert.ToInt32(data["HeroIdx"]);
                        HeroGroup.HeroesData heroesData = new HeroGroup.HeroesData();
                        heroesData.HeroIdx = heroIdx;
                        int heroLv = System.Convert.ToInt32(data["HeroLevel"]);
                        heroesData.HeroLevel = heroLv;
                        heroGroup.heros.Add(heroesData);
                    }

                }

                heroGroupList.Add(heroGroup);
            }
        }
    }
    /// <summary>
    /// Returns true only when heroSelectList holds at least two entries and every one reports
    /// IsValid.
    /// </summary>
    bool CheckDatas()
    {   
        if( heroSelectList == null )
            return false;
        
        if( heroSelectList.Count <= 1 )
            return false;

        foreach( var uiHeroSelect in heroSelectList )
        {
            if( uiHeroSelect.IsValid == false )
                return false;
        }
        
        return true;
    }

    /// <summary>
    /// Hides all skill panels and fills both select cards with the basic hero. Stores those heroes
    /// as element 0 of each card list, then tags the cards 1 and 2 for OnClickCard. Selection marks
    /// are hidden before coStart starts.
    /// </summary>
    void Init_UI()
    {
        background.SetActive(true);
        common.SetActive(true);
        Title.text = SingletonGO<StrMGR>.Instance.GetString (Category.INGAMEUI, 126);
        whatToDoTxt.text = SingletonGO<StrMGR>.Instance.GetString (Category.INGAMEUI, 128);
        rootObj_TimeCountDown.SetActive(false);
		rootObj_heroSelectList.SetActive(true);

        for(int i=0; i<heroSkillList_Left.Count; i++)
        {
            var heroSkillInfo = heroSkillList_Left[i];
            if( heroSkillInfo == null )
                continue;
            
            //뒷면으로
            heroSkillInfo.gameObject.SetActive(false);
        }

        for(int i=0; i<heroSkillList_Right.Count; i++)
        {
            var heroSkillInfo = heroSkillList_Right[i];
            if( heroSkillInfo == null )
                continue;
            
            //뒷면으로
            heroSkillInfo.gameObject.SetActive(false);
        }

        var uiHeroSelect1 = heroSelectList[0];
        //그룹 배열이 왼쪽/오른쪽 순서대로 들아오므로 여기서 바로 0,1 이랑 맵핑
        SetUIDataToHeroSelect(basicHeroIdx, CARD_SIDE.LEFT, uiHeroSelect1);
        // SetUIDataToHeroSelect returns before assigning when the table lookups fail, so this may
        // add the earlier value or null; later reveal steps skip null heroes.
        cardInfoList_Left.Add(cardInfo_Left);

        var uiHeroSelect2 = heroSelectList[1];
        SetUIDataToHeroSelect(basicHeroIdx, CARD_SIDE.RIGHT, uiHeroSelect2);
        cardInfoList_Right.Add(cardInfo_Right);

        int cardCount = 0;
        for(int i=0; i<heroSelectList.Count; i++)
        {
            var heroSelect = heroSelectList[i];
            if( heroSelect == null )
                continue;

            var userData = ComUtils.AddComponent<UIUserData>(heroSelect.gameObject);
            // Tag 1 means left; OnClickCard treats any other tag as right.
            userData.m_Tag = i+1;
            heroSelect.GetComponent<BoxCollider>().enabled = false;
            heroSelect.spriteSelect.gameObject.SetActive(false);
            cardCount++;
        }

        coStartSelectCard = coStart();
        CoroutineManager.Instance.StartCoroutine(coStartSelectCard);
    }

    /// <summary>
    /// After one second it hides the select cards and reveals order 0, the basic pair. With no
    /// groups it sends a request whose data array holds a single 0 and goes straight to the reveal.
    /// Otherwise, for each group, it restarts the countdown, fills both cards and waits for a pick,
    /// then pauses 0.5 seconds.
    /// </summary>
    IEnumerator coStart()
    {
        yield return new WaitForSeconds(1f);
        //카드를 뒤집어서 보여줌
        rootObj_heroSelectList.SetActive(false);
        
        yield return CoroutineManager.Instance.StartCoroutine(coShowHeroSkillInfo(0));
        yield return new WaitForSeconds(0.25f);

        if(heroGroupList.Count == 0)
        {
            int[] sendData = new int[1];
            PacketSend.ReqSelectCharSkill(2,-1,-1,-1,-1,null, sendData);
            coShowCardInfoList = coShowSelectedCards();
            yield return CoroutineManager.Instance.StartCoroutine(coShowCardInfoList);
            yield break;
        }

        for(int i=0; i<heroGroupList.Count; i++)
        {
            rootObj_heroSelectList.SetActive(true);
            
            userSelected = false;
            finishDataRecv = false;
            groupCnt = i;

            coTimeCountDown = coShowTimeCountDown();
            CoroutineManager.Instance.StartCoroutine(coTimeCountDown);

            var group = heroGroupList[i];
            // Indexing throws if the group has fewer than two heroes. A null entry or non-positive
            // HeroIdx skips the group without waiting for a click.
            var heroData1st = group.heros[0];
            if( heroData1st == null )
                continue;

            var heroIdx1 = group.heros[0].HeroIdx;
            if( heroIdx1 <= 0 )
                continue;
            
            var heroSelected1st = heroSelectList[0];
            SetUIDataToHeroSelect(heroIdx1, CARD_SIDE.LEFT, heroSelected1st);

            var heroData2nd = group.heros[1];
            if( heroData2nd == null )
                continue;

            var heroIdx2 = group.heros[1].HeroIdx;
            if( heroIdx2 <= 0 )
                continue;

            var heroSelected2nd = heroSelectList[1];
            SetUIDataToHeroSelect(heroIdx2, CARD_SIDE.RIGHT, heroSelected2nd);

            //유저가 고르기 전까지 대기 - 정지
            yield return new WaitUntil(()=> userSelected == true);

            yield return new WaitForSeconds(0.5f);
        }

        // The reply handler may already have started the reveal; the null check keeps it from
        // running twice.
        if(coShowCardInfoList == null)
        {
            coShowCardInfoList = coShowSelectedCards();
            yield return CoroutineManager.Instance.StartCoroutine(coShowCardInfoList);
        }

        yield return null;
    }

    /// <summary>
    /// Hides the progress bar and select cards, then waits for the reply. Each left-list index
    /// holding a positive HeroIdx is revealed, and coShowHeroSkillInfo also reads the right list at
    /// that index. Example: basic hero at 0 and the user's confirmed pick at 1 reveal two panels
    /// per side before End.
    /// </summary>
    IEnumerator coShowSelectedCards()
    {
        progressbar.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        rootObj_heroSelectList.SetActive(false);

        yield return new WaitUntil(() => finishDataRecv == true);

        for(int i=0; i<cardInfoList_Left.Count; i++)
        {
            var heroInfo = cardInfoList_Left[i];
            if( heroInfo == null )
                continue;
            
            if( heroInfo.HeroIdx <= 0 )
                continue;

            yield return CoroutineManager.Instance.StartCoroutine(coShowHeroSkillInfo(i));
        }

        yield return new WaitForSeconds(0.5f);
        End();
        yield return null;
    }

    /// <summary>
    /// First re-enables the card's button, which OnClickCard disabled on an earlier pick. If the
    /// hero or its resource row is missing it returns, leaving the card and cardInfo unchanged.
    /// Otherwise it records the hero as the side's current card and sets icon, stars, name and
    /// skill text.
    /// </summary>
    void SetUIDataToHeroSelect(int heroIdx, CARD_SIDE cardSide, UIHeroDisplayInfo uiHeroSelect)
    {
        //기존에 Disabled 된 애들 초기화용
        var btn = uiHeroSelect.GetComponent<UIButton>();
        btn.isEnabled = true;
        
        var infoData = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx, true);
        if( infoData == null )
            return;
            
        var resData = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(infoData.charResIdx);
        if( resData == null )
            return;

        // Only the hero's first skill is shown.
        var skillHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(infoData.Skill[0]);
         var charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByHeroIdx(heroIdx);

        if( cardSide == CARD_SIDE.LEFT)
            cardInfo_Left = infoData;
        else
            cardInfo_Right = infoData;

        uiHeroSelect.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon("chara_" + resData.ImagePrefab + "_info");
        uiHeroSelect.gradeSprite.spriteName = "img_heroskill_star_" + (heroIdx > -1 ? infoData.Stars.ToString(): "0");

        if( charInfo != null )
            uiHeroSelect.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString( charInfo.CharNameStrIdx );

        // Condition text followed directly by the action text, filled with the first three Aparam
        // values; a missing skill row shows a red error string instead.
        if(skillHeroInfo != null)
            uiHeroSelect.infoCurrentLabel.text = SingletonGO<StrMGR>.Instance.GetString( skillHeroInfo.ConditionStrIdx ) + string.Format( SingletonGO<StrMGR>.Instance.GetString( skillHeroInfo.ActionStrIdx ), skillHeroInfo.Aparam[0], skillHeroInfo.Aparam[1], skillHeroInfo.Aparam[2]);
        else
            uiHeroSelect.infoCurrentLabel.text = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString (Category.INGAMEUI, 176));
    }

    /// <summary>
    /// After 0.25 seconds it fills left panel [order] from the user's list and right panel [order]
    /// from the opponent's, then shows the panel root. All four lists must contain index order.
    /// </summary>
    IEnumerator coShowHeroSkillInfo(int order)
    {
        yield return new WaitForSeconds(0.25f);

        var heroInfoLeft = cardInfoList_Left[order];
        var uiDisplayInfoLeft = heroSkillList_Left[order];
        SetUIDataToSkillInfo(heroInfoLeft, uiDisplayInfoLeft, CARD_SIDE.LEFT);


        var heroInfoRight = cardInfoList_Right[order];
        var uiDisplayInfoRight = heroSkillList_Right[order];
        SetUIDataToSkillInfo(heroInfoRight, uiDisplayInfoRight, CARD_SIDE.RIGHT);

        rootObj_heroSkillList.SetActive(true);
        yield return null;
    }

    /// <summary>
    /// Left side uses the user's name and description colors, right side the opponent's. Returns
    /// without change when either argument is null.
    /// </summary>
    void SetUIDataToSkillInfo(CCharHeroInfo heroInfo, UIHeroDisplayInfo uiHeroSkillInfo, CARD_SIDE side)
    {
        if( heroInfo == null )
            return;

        if ( uiHeroSkillInfo == null )
            return;

        var player = side == CARD_SIDE.LEFT ? player_user : player_enemy;

        //유저의 캐릭터 이름과 도전자의 캐릭터 이름의 색상을 다르게 표현
        Color nameColor = ComUtils.GetChallengeModeItemNameColorByPlayer(player);
        // Converted to Color32 and turned into an NGUI color prefix; the text it opens is closed
        // with "[-]".
        string playerNameColor = ((Color32)nameColor).ToNguiLabelColorCode();

        Color conditionColor = ComUtils.GetChallengeModeItemDescColorByPlayer(player);
        string playerConditionColor = ((Color32)conditionColor).ToNguiLabelColorCode();

        string strCondition = string.Empty;
        string strEffect = string.Empty;

        CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(heroInfo.charResIdx);
        if( resCharHeroInfo == null )
            Debug.LogError("리소스 인덱스 안맞음!! heroInfo.charResIdx : " + heroInfo.charResIdx);

        var charData = SingletonGO<TableMGR>.Instance.GetCharInfoByHeroIdx(heroInfo.HeroIdx);
        var skillData = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(heroInfo.Skill[0]);

        //활성화
        uiHeroSkillInfo.gameObject.SetActive(true);

        //초상화 설정
        uiHeroSkillInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(resCharHeroInfo.SkillIconSpriteName + "_n");

        //스타 설정
        uiHeroSkillInfo.gradeSprite.spriteName = string.Format("img_heroskill_star_{0}", heroInfo.Stars);

        //이름 설정
        if( charData != null )
        {
            string heroName = SingletonGO<StrMGR>.Instance.GetString( charData.CharNameStrIdx );
            string str_name = string.Format("{0}{1}[-]", playerNameColor, heroName);
            uiHeroSkillInfo.nameLabel.text = str_name;
        }

        //발동조건 & 효과 설정
        if(skillData != null)
        {
            strCondition = SingletonGO<StrMGR>.Instance.GetString(skillData.ConditionStrIdx );
            strEffect = string.Format( SingletonGO<StrMGR>.Instance.GetString( skillData.ActionStrIdx ), skillData.Aparam[0], skillData.Aparam[1], skillData.Aparam[2]  );
        }
        else
        {
            strCondition = string.Empty;
            strEffect = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString (Category.INGAMEUI, 176));
        }

        // Example: condition "A" and effect "B" give "A", a newline, then B wrapped in the
        // player's color code and "[-]".
        string str_infoCurrent = string.Format("{0}\n{1}{2}[-]", strCondition, playerConditionColor, strEffect);
        uiHeroSkillInfo.infoCurrentLabel.text = str_infoCurrent;
    }

    /// <summary>
    /// Ignores null and any click after a pick in this group. Stops the countdown and disables the
    /// clicked button, then records the clicked side's hero and shows its selection mark. Only the
    /// last group's pick is sent and saved as SelectHeroIndex. Setting userSelected releases
    /// coStart.
    /// </summary>
    public void OnClickCard(GameObject obj)
    {
        if( obj != null && !userSelected )
        {
            if(coTimeCountDown != null)
            {
                CoroutineManager.Instance.StopCoroutine(coTimeCountDown);
                coTimeCountDown = null;

                rootObj_TimeCountDown.gameObject.SetActive(false);
            }

            UIUserData userData = obj.GetComponent<UIUserData>();

            obj.GetComponent<UIButton>().isEnabled = false;

            // Both current cards must be set; a null card info throws here.
            int leftHeroIdx = cardInfo_Left.HeroIdx;
            int rightHeroIdx = cardInfo_Right.HeroIdx;
            sendHeroIdx.Add(userData.m_Tag == 1 ? leftHeroIdx : rightHeroIdx);

            int selectedIdx = userData.m_Tag == 1 ? 0 : 1;
            heroSelectList[selectedIdx].spriteSelect.gameObject.SetActive(true);
            
            // Example: with 3 groups, picks at groupCnt 0 and 1 are only recorded; at groupCnt 2,
            // sendHeroIdx[2] is sent.
            if(groupCnt == heroGroupList.Count-1)
            {
                int[] sendData = new int[]{sendHeroIdx[groupCnt]};
                PacketSend.ReqSelectCharSkill(2, -1,-1,-1,-1, null, sendData);
                whatToDoTxt.text = SingletonGO<StrMGR>.Instance.GetString (Category.INGAMEUI, 131);
                SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectHeroIndex = sendData[0];
            }

            userSelected = true;
        }
    }

    /// <summary>
    /// Removes itself first, so only the first reply is handled. An empty "Users" list returns
    /// without setting finishDataRecv or starting the reveal.
    /// </summary>
    void RecvSelectCharSkillConfirm(PacketEvent packetEvent)
    {
        GameClient.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL_CONFIRM, RecvSelectCharSkillConfirm);
        whatToDoTxt.text = SingletonGO<StrMGR>.Instance.GetString (Category.INGAMEUI, 132);
        IDictionary<string, JToken> param = packetEvent.Param;
        
        var resultJsonList = (IList)param["Users"];
        if(resultJsonList.Count == 0)
            return;

        int heroIdx_user = -1;
        int heroIdx_enemy = -1;
        
        long uid_user = SingletonGO<UserAccount>.Instance.UserInfo.UserId;

        //상대방이 선택한 hero 인덱스가 넘어옴
        for(int i=0; i<resultJsonList.Count; i++)
        {
            var userInfo = (IDictionary<string, JToken>)resultJsonList[i];
            // Heroes listed under the local user's id go to the left list; every other user's
            // heroes go to the right list, appended in reply order.
            long uid = (long)userInfo["UserId"];

            //선택한 hero 인덱스
            var heroInfoList = (IList)userInfo["Heros"];
            if(heroInfoList.Count > 0)
            {
                for(int j=0; j<heroInfoList.Count; j++)
                {
                    var heroInfo = (IDictionary<string, JToken>)heroInfoList[j];

                    int heroIdx = System.Convert.ToInt32(heroInfo["Idx"]);

                    if(uid == uid_user)
                    {
                        heroIdx_user = heroIdx;
                        nextCardInfo_Left = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx_user, true);

                        if(!cardInfoList_Left.Contains(nextCardInfo_Left))
                            cardInfoList_Left.Add(nextCardInfo_Left);
                    }
                    else
                    {
                        heroIdx_enemy = heroIdx;
                        nextCardInfo_Right = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx_enemy, true);

                        if(!cardInfoList_Right.Contains(nextCardInfo_Right))
                            cardInfoList_Right.Add(nextCardInfo_Right);
                    }
                   
                }
            }
        }

        // If the reveal is not running yet, coStart is stopped so its group loop ends, and the
        // reveal starts. finishDataRecv is set afterwards, before the reveal's wait is first
        // checked.
        if(coShowCardInfoList == null)
        {
            if(coStartSelectCard != null)
            {
                CoroutineManager.Instance.StopCoroutine(coStartSelectCard);
                coStartSelectCard = null;
            }

            coShowCardInfoList = coShowSelectedCards();
            CoroutineManager.Instance.StartCoroutine(coShowCardInfoList);
        }

        finishDataRecv = true;
    }

    void End()
    {
        Finished = true;
    }

    /// <summary>
    /// Shows the countdown and resets the bar to 1, killing a still-playing tween first. A linear
    /// tween drains the bar to 0 over 15 seconds while the label counts 15 down to 1, once per
    /// second. OnClickCard stops this coroutine on a pick, which ends the label updates.
    /// </summary>
    IEnumerator coShowTimeCountDown()
    {
        rootObj_TimeCountDown.gameObject.SetActive(true);
        progressbar.value = 1;

        if(timeCntDownTween != null && timeCntDownTween.IsPlaying())
            timeCntDownTween.Kill();
        
        timeCntDownTween = DOTween.To(()=>progressbar.value, (setTime) => progressbar.value = setTime, 0f, 15f)
            .SetEase(Ease.Linear);
        
        for(int i=0; i<15; i++)
        {
            timeCountDown.text = string.Format(SingletonGO<StrMGR>.Instance.GetString (Category.INGAMEUI, 130), 15-i);
            yield return new WaitForSeconds(1f);
        }

        //오랜 시간 동안 아무 조작을 하지 않으면 좌카드와 우카드를 랜덤으로 선택하도록 합니다.
        var rand = Random.Range(0, 1000);
        var selectedCard = rand > 500 ? heroSelectList[0].gameObject : heroSelectList[1].gameObject;

        // Goes through the same path as a real click, so the pick is recorded and sent the same
        // way.
        OnClickCard(selectedCard);

        yield return null;
    }
}
