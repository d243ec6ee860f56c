/*
 * Shows the PvP end-of-match result screen. Init stores the server's result dictionary and mode,
 * then starts coEndGame, which sets win or loss from Result and the Rank entry's Ranking and
 * records it on the shared UserAccount. ShowEndResult then loads the local user's current-deck
 * character model under GO_CharacterModel and fills one rank row per entry of Users. It also reads
 * the player's own Rank entry for points, win count, gold and the reward box. The model is
 * destroyed when the screen ends through the OK button or the open-box response.
 */
using System.Collections;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

public sealed class GameUI_PVPTripleResult : ViewController
{
    public GameObject BG;

    public UISprite m_WinTeam;
    public UISprite m_LoseTeam;

    /// <summary>
    /// One row per ranked player; rows beyond the Users count stay hidden.
    /// </summary>
    public List<GameObject> m_RankList = new List<GameObject>();

    public UILabel m_WinCnt;

    public UITexture m_Box;
    public UILabel   m_BoxName;
    public UILabel   m_ArenaName;

    public GameObject WinText;
    public GameObject LoseText;

    public GameObject RewardWindow;
    public GameObject RewardItemWindow;

    public GameObject GO_CharacterModel;

    public UILabel RankScore;
    public UILabel GetPoint;

    public UILabel ExpPoint;
    public UILabel GoldGain;

    private GameObject GO_3dCharacter;
    private GameObject Enemy_3dCharacter;

    private const int CLEAR     = 1;
    private const int NOT_CLEAR = 0;

    private CGameModeInfoBase                              ModeInfo;
    /// <summary>
    /// Stays -1 until a Reward entry sets it.
    /// </summary>
    private int m_RewardBoxIdx = -1;

    private IDictionary<string, JToken> m_Param;

    /// <summary>
    /// Set by coEndGame and read again at the end of ShowEndResult to choose the win or lose text.
    /// </summary>
    private bool isWin;

    private GameController.GameMode m_CurMode;

    //--------------------------------------------------------------------------
    // Public
    //--------------------------------------------------------------------------
    public void Init( IDictionary<string, JToken> param, GameController.GameMode mode )
    {
        // A null param leaves the screen untouched and starts no coroutine.
        if(param == null)
            return;
        
        m_Param = param;
        m_CurMode = mode;

        // Everything in coEndGame runs before its only yield, so the result is shown during this
        // call.
        StartCoroutine("coEndGame");
    }
    
    //--------------------------------------------------------------------------
    // Private Methods
    //--------------------------------------------------------------------------
    private IEnumerator coEndGame()
    {
        IDictionary<string, JToken> param = m_Param;

        int resultType = -1;
        // A win needs a Result key, Result above zero and Ranking equal to 1; e.g. Result 1 with
        // Ranking 2 is a loss. If Result is missing or not positive, or Ranking is absent, isWin
        // keeps its current value, false on a fresh instance.
        if(param.ContainsKey("Result"))
        {
            IDictionary<string, JToken> lhs = (IDictionary<string, JToken>)param["Rank"];
            resultType = System.Convert.ToInt32(m_Param["Result"]);

            if (resultType > 0)
            {
                int lhsN = 0;
                if(lhs.ContainsKey("Ranking"))
                {
                    lhsN = System.Convert.ToInt32(lhs["Ranking"]);
                    if (lhsN == 1)
                    {
                        isWin = true;

                        // Stored on the shared UserAccount's ThisResultGame as well as in isWin.
                        SingletonGO<UserAccount>.Instance.ThisResultGame.IsWin = true;

                        WinText.SetActive(true);
                        LoseText.SetActive(false);
                    }
                    else
                    {
                        isWin = false;
                        SingletonGO<UserAccount>.Instance.ThisResultGame.IsWin = false;

                        WinText.SetActive(false);
                        LoseText.SetActive(true);

                    }
                }
            }
        }

        ShowEndResult();

        yield return null;
    }

    private void ShowEndResult()
    {
        BG.SetActive(true);
        // The model shown is the character of the local user's current deck.
        CCharCardInfo cardinf = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx, true);
        CResCharCardInfo info = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(cardinf.CardIdx);
        string fileName = info.Model;

        GO_3dCharacter = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", fileName), fileName, GO_CharacterModel.transform, true);
        Transform[] array = GO_3dCharacter.GetComponentsInChildren<Transform>();
        // Every transform in the loaded hierarchy is moved to the UI layer, not just the root.
        foreach(Transform a in array)
        {
            a.gameObject.layer = LayerMask.NameToLayer("UI");
        }

        // The model is loaded before this check, so it appears even when there is no Rank data to
        // display.
        if(m_Param == null || !m_Param.ContainsKey("Rank"))
            return;

        
        IDictionary<string, JToken> LeftData = (IDictionary<string, JToken>)m_Param["Rank"];
        IList MyTeamData = (IList)m_Param["Users"];

        // Each row is hidden first and shown again only when Users has an entry at that index;
        // e.g. 3 rows and 2 users leave the third hidden.
        for(int i = 0; i < m_RankList.Count; ++i)
        {
            m_RankList[i].SetActive(false);

            if(i < MyTeamData.Count)
            {
                IDictionary<string, JToken> LhsData = (IDictionary<string, JToken>)MyTeamData[i];

                long userID = -1;
                int lhsPoint = 0;
                int team = 0;
                // A UserId that does not parse ends as 0, not -1, because TryParse overwrites its
                // out value; a bad GetPoint likewise gives 0.
                long.TryParse(LhsData["UserId"].ToString(), out userID);
                int.TryParse(LhsData["GetPoint"].ToString(),  out lhsPoint);

                // Without a Team key team stays 0, which clears the emblem sprites.
                if(LhsData.ContainsKey("Team"))
                    int.TryParse(LhsData["Team"].ToString(), out team);

                // The emblem sprite is looked up by the row object's own name.
                UISprite lEmblem     = ComUtils.GetComponentInChildren<UISprite>(m_RankList[i], m_RankList[i].name, false);
                UILabel lName        = ComUtils.GetComponentInChildren<UILabel>(m_RankList[i], "Label(Name)", false);
                UILabel lPoint       = ComUtils.GetComponentInChildren<UILabel>(m_RankList[i], "Label(Point)", false);

                CNetPlayerInfo userInfo = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(userID);
                // If AppMGR does not know the player, the name label keeps its previous text.
                if (null != userInfo)
                {
                    lName.text = userInfo.Nickname;
                }

                lPoint.text = lhsPoint.ToString();

                // Only the first user's team picks the banner decorations: team 1 puts the blue
                // deco on m_WinTeam and marble on m_LoseTeam, team 2 the reverse. Any other team
                // value leaves the sprites as they were, and the row is still shown.
                switch(team)
                {
                case 0:
                    lEmblem.spriteName = string.Empty;
                    if(i == 0)
                    {
                        m_WinTeam.spriteName = string.Empty;
                        m_LoseTeam.spriteName = string.Empty;
                    }
                    break;

                case 1:
                    lEmblem.spriteName = "rank_result_blueteam_back";
                    if(i == 0)
                    {
                        m_WinTeam.spriteName = "deco_result_blueteam";
                        m_LoseTeam.spriteName = "deco_result_marbleteam";
                    }
                    break;

                case 2:
                    lEmblem.spriteName = "rank_result_marbleteam_back";
                    if(i == 0)
                    {
                        m_WinTeam.spriteName = "deco_result_marbleteam";
                        m_LoseTeam.spriteName = "deco_result_blueteam";
                    }
                    break;
                }
                m_RankList[i].SetActive(true);
            }
        }
        

        // Values from the local player's Rank entry; each stays 0 when its key is missing.
        int Ranking = 0;
        int RankPoint = 0;
        int getPoint = 0;
        int WinCnt = 0;
        int gold = 0;

        if(LeftData.ContainsKey("Ranking"))
        {
            int.TryParse(LeftData["Ranking"].ToString(), out Ranking);
            Ranking = System.Convert.ToInt32(LeftData["Ranking"]);
        }

        if(LeftData.ContainsKey("RankPoint"))
        {
            RankPoint = System.Convert.ToInt32(LeftData["RankPoint"]);
        }

        if(LeftData.ContainsKey("GetPoint"))
        {
            getPoint = System.Convert.ToInt32(LeftData["GetPoint"]);
        }

        if(LeftData.ContainsKey("WinsCount"))
        {
            WinCnt = System.Convert.ToInt32(LeftData["WinsCount"]);
        }

        if(LeftData.ContainsKey("GetGold"))
        {
            gold = System.Convert.ToInt32(LeftData["GetGold"]);
        }
        
        if(LeftData.ContainsKey("Reward"))
        {
            IList rewardList = (IList)LeftData["Reward"];
            if (rewardList != null && rewardList.Count > 0)
            {
                // Each entry overwrites m_RewardBoxIdx, so only the last reward's ItemIdx is kept.
                for(int i = 0; i < rewardList.Count; ++i)
                {
                    var data = (IDictionary<string, JToken>)rewardList[i];
                    m_RewardBoxIdx = System.Convert.ToInt32(data["ItemIdx"]);
                }
            }
        }


        // The reward box appears only for Ranking 1; e.g. Ranking 2 hides it and skips the lookups
        // below.
        m_Box.gameObject.SetActive(Ranking == 1 ? true : false);

        // activeInHierarchy also needs every parent active, so the box details are filled only
        // when the box is visible in the scene.
        if(m_Box.gameObject.activeInHierarchy)
        {
            // With no reward the index is still -1; a null lookup result leaves the name or
            // texture unchanged.
            CItemNewInfo infonew = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(m_RewardBoxIdx);
            CResItemInfo info1 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(m_RewardBoxIdx);

            if (null != infonew)
            {
                m_BoxName.text = SingletonGO<StrMGR>.Instance.GetString(infonew.NameStrIdx);
            }

            // Formats string 107 of INGAMEUI with the current stage number.
            m_ArenaName.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 107), SingletonGO<AppMGR>.Instance.SettingInfo.StageNum);

            if (null != info1)
            {
                m_Box.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(info1.IconSpriteName);
            }
        }

        // Set again here so the text follows isWin even when coEndGame did not reach its branches.
        if(isWin)
        {
            WinText.SetActive(true);
            LoseText.SetActive(false);
        }
        else
        {
            WinText.SetActive(false);
            LoseText.SetActive(true);
        }

        if(null != m_WinCnt)
        {
            m_WinCnt.text = WinCnt.ToString();
        }

        if(null != GetPoint)
        {
            // A plus sign is added only for positive values: 15 shows +15, 0 shows 0, and -5 shows
            // -5 from the number's own sign.
            string gap = getPoint > 0 ? "+" : string.Empty;
            GetPoint.text = gap + getPoint;
        }

        if(null != RankScore)
        {
            RankScore.text = RankPoint.ToString();
        }

        if(null != ExpPoint)
        {
            string gap = getPoint > 0 ? "+" : string.Empty;
            // ExpPoint shows the same getPoint value as GetPoint.
            ExpPoint.text = gap + getPoint;
        }

        if(null != GoldGain)
        {
            string gap = gold > 0 ? "+" : string.Empty;
            GoldGain.text = gap + gold;
        }
        
        GameController gPvP = GameController.Instance;
        if(null != gPvP)
        {
            // While the client is reconnecting, the game exits as soon as the screen is filled
            // instead of waiting for OK.
            if(MonoSingleton<GameClient>.Instance.IsReconnect)
            {
                SingletonGO<AppMGR>.Instance.ExitGame();
            }
        }
    }

    //--------------------------------------------------------------------------
    // Event Handler
    //--------------------------------------------------------------------------
    public void onClickOKButton()
    {
        // The model is destroyed before leaving the game.
        Destroy(GO_3dCharacter);

        SingletonGO<AppMGR>.Instance.ExitGame();
    }
    
    /// <summary>
    /// On success opens the chest UI, and the model and this screen are destroyed only once its
    /// GameUI_ResultChest component is found; on failure it acts like the OK button.
    /// </summary>
    void ResponseIngameResultOpenBox(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            GameObject obj = ComUtils.AssetBundles.InstantiateGameUI("gameui_result_chest", GameCommon.Anchor_Center);
            if (null != obj)
            {
                GameUI_ResultChest chestResult = obj.GetComponent<GameUI_ResultChest>();

                if (null != chestResult)
                {
                    if (null != GO_3dCharacter)
                        Destroy(GO_3dCharacter);

                    if (null != gameObject)
                        Destroy(gameObject);
                }
            }
        }
        else
        {
            Destroy(GO_3dCharacter);

            SingletonGO<AppMGR>.Instance.ExitGame();
        }
    }

    public void OnClickBox()
    {
    }
}
