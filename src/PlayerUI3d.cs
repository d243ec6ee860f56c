/*
 * Drives the 3D goods display beside one player's banner: three gold-key card slots and four hero
 * model slots found under a scene object named goods_<n>p. Init picks that object from a digit in
 * the parent's name, records each card slot's starting position, hides every slot, and spawns
 * pooled hero models for the player's heroes. Each filled hero slot gets a UIUserData whose m_Tag
 * is the hero index, plus an IsNPCHero key for NPC heroes, and later calls find slots through
 * these. Cards are shown either by AddCard/RemoveCard, which tween active cards into the recorded
 * positions in the order they were added, or all at once by UpdateCards. Init must run first,
 * since every other method works on the lists it fills.
 */
using System;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;
using UnityHelper;
using DG.Tweening;

public sealed class PlayerUI3d : MonoBehaviour
{
    /// <summary>
    /// Number of my_card slots looked up under the goods root; cardList and cardPosList each get
    /// this many entries.
    /// </summary>
    public const int	TotalCardCnt	= 3;
    /// <summary>
    /// Number of hero slots (hero1 to hero4) looked up; the player's hero indices map to them by
    /// position.
    /// </summary>
    public const int	TotalHeroCnt	= 4;
    
    /// <summary>
    /// Wraps one card slot object; cardId stays -1 while the slot holds no card, which
    /// GetOwnedCardIdList relies on.
    /// </summary>
    public class Card
    {
        /// <summary>
        /// Values 0 to 2 double as the starting types of card slots 1 to 3 in Init; NONE marks a
        /// cleared slot and any card id that ParseCardIdToCardType does not map.
        /// </summary>
        public enum TYPE
        {
            SALE = 0,
            DEFENCE,
            PASS,
            SOS,
            NONE = 999
        }

        public GameObject RootObj;
        public Renderer renderer;
        public TYPE type;
        public int cardId;
        /// <summary>
        /// Set once in the constructor; when false, every card face is drawn with the back texture
        /// whatever its type.
        /// </summary>
        public bool	isPlayerCard;

        /// <summary>
        /// The renderer search includes inactive children because Init deactivates the slot object
        /// before constructing the card.
        /// </summary>
        public Card(GameObject obj, TYPE type, bool isPlayer)
        {
            this.type = type;
            this.cardId = -1;
            RootObj = obj;
            renderer = obj.GetComponentInChildren<Renderer>(true);
			this.isPlayerCard = isPlayer;
            RootObj.SetActive(false);
        }

        /// <summary>
        /// Clears the slot: type NONE and cardId -1 keep it out of GetOwnedCardIdList, and the
        /// object is hidden.
        /// </summary>
        public void Init()
        {
            type = TYPE.NONE;
            cardId = -1;
            if (RootObj != null)
                RootObj.SetActive(false);
        }

        /// <summary>
        /// Stores id and type, then shows the slot even when no texture is found; in that case only
        /// the renderer is disabled, so the slot is active but this renderer draws nothing.
        /// </summary>
        public void ShowCard(int cardId, TYPE type)
        {
			this.cardId = cardId;
            this.type = type;

            if (renderer != null)
            {
                Texture tex = GetCardImg(this.type, this.isPlayerCard);
                if (tex != null)
                {
                    renderer.enabled = true;
                    // Renderer.material gives this renderer its own material instance, so the
                    // texture change does not spread to other cards sharing the material.
                    renderer.material.mainTexture = tex;
                }
                else
                    renderer.enabled = false;
            }
                

            if (RootObj != null)
                RootObj.SetActive(true);
        }

        /// <summary>
        /// Opponents' cards all resolve to the back texture; for the player each of the four types
        /// maps to its own icon, and NONE leaves tex null so ShowCard disables the renderer.
        /// </summary>
        private Texture2D GetCardImg(TYPE type, bool isPlayer)
        {
            Texture2D tex = null;

            if (isPlayer == false)
            {
                return ComUtils.AssetBundles.GetGoldKeyIcon<Texture2D>("goldkey_back");
            }

            switch (type)
            {
                case Card.TYPE.SALE:
                    tex = ComUtils.AssetBundles.GetGoldKeyIcon<Texture2D>("goldkey_supersale");
                    break;

                case Card.TYPE.PASS:
                    tex = ComUtils.AssetBundles.GetGoldKeyIcon<Texture2D>("goldkey_gold_vippass");
                    break;

                case Card.TYPE.SOS:
                    tex = ComUtils.AssetBundles.GetGoldKeyIcon<Texture2D>("goldkey_wireless");
                    break;

                case Card.TYPE.DEFENCE:
                    tex = ComUtils.AssetBundles.GetGoldKeyIcon<Texture2D>("goldkey_gold_shield");
                    break;
            }

            return tex;
        }
    }

	/// <summary>
	/// Records one spawned hero model with the hero index it was spawned for, so it can be found
	/// and recycled by index; HeroLevel is only filled for NPC heroes.
	/// </summary>
	public class AcquireHero
	{
		public int HeroIndex;
		public int HeroLevel;
		public GameObject Instance;
	}


    /// <summary>
    /// Scene object goods_&lt;n&gt;p found in Init; if no such object exists, no card or hero slots
    /// are collected.
    /// </summary>
    private GameObject m_RootGoods;
    private CPlayer m_Player;

    /// <summary>
    /// Hero slot objects hero1 to hero4 in order; each may carry a UIUserData whose m_Tag is the
    /// hero index shown in it.
    /// </summary>
    private List<GameObject> m_RootHeros = new List<GameObject>();
    private List<Card> cardList = new List<Card>();
    /// <summary>
    /// World positions of card slots 1 to 3 as found in Init, before any tween moves them; the i-th
    /// active card is always tweened to the i-th entry.
    /// </summary>
    private List<Vector3> cardPosList = new List<Vector3>();
    /// <summary>
    /// Cards currently shown through AddCard, in the order they were added; a card's index here
    /// decides its position.
    /// </summary>
    private List<Card> activeCardList = new List<Card>();

   /// <summary>
   /// All hero models spawned for this banner; null until Init finds heroes or an NPC hero is
   /// added.
   /// </summary>
   private List<AcquireHero> hero3dModel = null;   

    /// <summary>
    /// Rebuilds the banner for a player: clears slot lists, recycles models from an earlier call,
    /// selects the goods root, collects and hides card and hero slots, then spawns hero models;
    /// with first set, the user player also gets its first NPC hero.
    /// </summary>
    public void	Init(CPlayer player, int totalPlayer, bool first = false)
    {
        if (Application.isEditor == true)
        {
            Debug.LogWarningFormat("<color=#DC143C>Init ==> {0}</color>", totalPlayer);
        }

        // The active list and the slot lists are reset here, so each call fills cardList,
        // cardPosList and m_RootHeros from this Init's goods root only.
        activeCardList = new List<Card>();
        cardList.Clear();
        cardPosList.Clear();
        m_RootHeros.Clear();

        // Models from an earlier Init go back to the pool before new ones spawn, so repeated calls
        // don't leave old models attached to hero slots.
        if (hero3dModel != null && hero3dModel.Count > 0)
        {
            for (int i = 0; i < hero3dModel.Count; i++)
            {
                if (hero3dModel[i].Instance != null)
                    hero3dModel[i].Instance.Recycle();
            }
        }
        m_Player = player;

        // The banner number comes from the first of the digits 1 to 4 found in the parent's name,
        // checked in that order. Example: a name containing 3 gives 4 in a three-player game and 3
        // otherwise; in team PVP a 3 becomes 4 and a 4 becomes 3; no parent or no digit gives 1.
        int playerBannerType = 1;
        if (base.transform.parent != null)
        {
            if (base.transform.parent.gameObject.name.Contains("1"))
                playerBannerType = 1;
            else if (base.transform.parent.gameObject.name.Contains("2"))
                playerBannerType = 2;
            else if (base.transform.parent.gameObject.name.Contains("3"))
            {
                if (totalPlayer == 3)
                    playerBannerType = 4;
                else
                    playerBannerType = 3;
				if (SingletonGO<TeamMGR>.Instance.isTeamPVP) playerBannerType = 4;
			}
            else if (base.transform.parent.gameObject.name.Contains("4"))
            {
                playerBannerType = 4;
				if (SingletonGO<TeamMGR>.Instance.isTeamPVP) playerBannerType = 3;
			}
            else
                playerBannerType = 1;
        }

		// The player must be a CNetPlayer, since the as-cast otherwise yields null and reading
		// IsUserPlayer throws; the flag decides whether cards show faces or backs.
		bool _isUserPlayer = (player as CNetPlayer).IsUserPlayer;

        // Example: banner 2 looks up the object goods_2p.
        m_RootGoods = GameObject.Find("goods_" + playerBannerType + "p");
        if (m_RootGoods != null)
        {
			for (int i = 0; i < TotalCardCnt; i++)
            {
                // Each my_card slot must exist; its position is read before it is hidden or
                // tweened, so cardPosList holds the layout's home positions, and slot i starts
                // with type (Card.TYPE)i: SALE, DEFENCE, PASS.
                GameObject obj = ComUtils.GetGameObjectInChildren(m_RootGoods, "my_card" + (i + 1));
                
                cardPosList.Add(obj.transform.position);
                obj.SetActive(false);
                cardList.Add(new Card(obj, (Card.TYPE)i, _isUserPlayer));
            }

			for (int i = 0; i < TotalHeroCnt; i++)
            {
                GameObject obj = ComUtils.GetGameObjectInChildren(m_RootGoods, "hero" + (i + 1));
                obj.SetActive(false);
                m_RootHeros.Add(obj);
            }
        }

		// 모델 가져오기
		int playerIndex = GameController.Instance.GetPlayerIndex(m_Player);
		// Hero data comes from AppMGR's PlayerInfos at this player's index in GameController.
		CNetPlayerInfo playerInfo = SingletonGO<AppMGR>.Instance.PlayerInfos[playerIndex];
		if (playerInfo != null)
		{
			if (playerInfo.HeroIdx != null && playerInfo.HeroIdx.Length > 0)
			{
				hero3dModel = new List<AcquireHero>();

				// Hero i goes into slot i, so HeroIdx must not be longer than the collected hero
				// slots; an entry missing from either table is skipped and its slot stays hidden.
				for (int i = 0; i < playerInfo.HeroIdx.Length; i++)
				{
					int heroIndex = playerInfo.HeroIdx[i];
					CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex, true);
					if (charHeroInfo != null)
					{
						CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
						if (resCharHeroInfo != null)
						{
							m_RootHeros[i].SetActive(true);

							string modelName = resCharHeroInfo.Model;
							// A pool of capacity 1 is created per model name before spawning; the
							// model is then parented under the slot with its local transform
							// reset.
							PoolManager.CreatePool(Utility.CombinePath("character", modelName), modelName, modelName, 1, PoolManager.PoolMode.Once);

							AcquireHero acquireHero = new AcquireHero();
							acquireHero.HeroIndex = heroIndex;
							acquireHero.Instance = PoolManager.Spawn(resCharHeroInfo.Model);
							acquireHero.Instance.SetParent(m_RootHeros[i].transform);
							acquireHero.Instance.ResetLocalTransform();
							// On maps whose MapSize setting is 9 or more the model is drawn 1.7
							// times larger, otherwise at unit scale.
							if (SingletonGO<AppMGR>.Instance.SettingInfo.MapSize >= 9)
							{
								acquireHero.Instance.SetLocalScale(new Vector3(1.7f, 1.7f, 1.7f));
							}
							else
							{
								acquireHero.Instance.SetLocalScale(Vector3.one);
							}

							hero3dModel.Add(acquireHero);

							// DestroyImmediate removes the old component at once, unlike Destroy
							// which waits for the end of the frame; the slot then holds only the
							// fresh UIUserData, without an IsNPCHero key left from an NPC hero,
							// and later GetComponent calls find the new one.
							UIUserData oldUserData = m_RootHeros[i].GetComponent<UIUserData>();
							if (oldUserData != null)
								DestroyImmediate(oldUserData);
							UIUserData userData = m_RootHeros[i].AddComponent<UIUserData>();
							userData.m_Tag = playerInfo.HeroIdx[i];
							var effSpawnScript = acquireHero.Instance.GetComponentInChildren<EffectSpawnByAnimation>(true);
							if(effSpawnScript != null)
							{
								effSpawnScript.SkipEvent = true;
							}
						}
					}

				}
			}

			// Only for the user's own player on the first Init: the first NPC hero is placed, with
			// HeroLevel[0] as its level.
			if (_isUserPlayer == true && first == true)
			{
				if (playerInfo.NpcHeroIdx != null && playerInfo.NpcHeroIdx.Length > 0)
				{
					this.AddNPCHero(playerInfo.NpcHeroIdx[0], playerInfo.HeroLevel[0]);
				}
			}
		}
    }

    /// <summary>
    /// Hides the first slot tagged heroIdx whose kind matches: NPC requests match slots where
    /// GetValue(IsNPCHero) is non-null, player requests slots where it is null. The model stays
    /// parented and is not recycled. With use set, the HUD's skill popup opens for heroIdx whether
    /// or not a slot matched.
    /// </summary>
    public void RemoveHero(int heroIdx, bool isNPCHero, bool use = true)
    {
        for (int i = 0; i < m_RootHeros.Count; i++)
        {
            GameObject obj = m_RootHeros[i];
            if (obj == null)
                continue;

            UIUserData userData = obj.GetComponent<UIUserData>();
            if (userData == null)
                continue;

            bool is_user = isNPCHero ? (userData.GetValue("IsNPCHero") != null) : (userData.GetValue("IsNPCHero") == null);

            if (userData.m_Tag == heroIdx && is_user == true)
            {
                obj.SetActive(false);
                break;
            }
        }
        
        if (use == true)
        {
            m_Player.HudInstance.ShowHeroSkillInfoPop(heroIdx);
        }
    }

    /// <summary>
    /// Shows again every slot tagged heroIdx, player or NPC alike; nothing is spawned, so the slot
    /// must already hold a model from Init or AddNPCHero.
    /// </summary>
    public void AddHero(int heroIdx, int heroLevel)
    {
        for (int i = 0; i < m_RootHeros.Count; i++)
        {
            UIUserData userData = m_RootHeros[i].GetComponent<UIUserData>();
            if (userData != null && userData.m_Tag == heroIdx)
            {
                m_RootHeros[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Replaces the NPC hero: the first slot with an IsNPCHero key is hidden without a popup, the
    /// model spawned for its tag is recycled, and the new hero goes into the first slot with no
    /// UIUserData or with that key. Example: slots tagged 5, 7, NPC 9 and one without data: slot
    /// three is emptied, model 9 recycled, and slot three takes the new hero because it comes
    /// before the empty fourth slot.
    /// </summary>
    public void AddNPCHero(int heroIdx, int heroLevel)
    {
        // 중복된 Slot을 찾기 위해 Player Hero 유무 체크
        int replcae_heroIdx = -1;
        for (int i = 0; i < m_RootHeros.Count; i++)
        {
            UIUserData userData = m_RootHeros[i].GetComponent<UIUserData>();
            if (userData == null)
                continue;

            if (userData.ContainsKey("IsNPCHero") == false)
                continue;

            replcae_heroIdx = userData.m_Tag;
            this.RemoveHero(userData.m_Tag, true, false);
            break;
        }

        // Only the first model with that index is recycled and removed from the list.
        if (replcae_heroIdx != -1 && hero3dModel != null)
        {
            for (int i = 0; i < hero3dModel.Count; i++)
            {
                if (hero3dModel[i].HeroIndex == replcae_heroIdx)
                {
                    if (hero3dModel[i].Instance != null)
                        hero3dModel[i].Instance.Recycle();

                    hero3dModel.RemoveAt(i);
                    break;
                }
            }
        }

        // 프리팹 슬롯 셋팅
        for (int i = 0; i < m_RootHeros.Count; i++)
        {
            UIUserData userData = m_RootHeros[i].GetComponent<UIUserData>();
            // A slot is free if it has no UIUserData or is an NPC slot, so slots holding player
            // heroes are never overwritten.
            bool is_new = (userData == null) ? true : false;

            if (is_new == false && userData != null)
                is_new = userData.ContainsKey("IsNPCHero");

            if (is_new == true)
            {
                UpdateAcquireHero(m_RootHeros[i], userData, heroIdx, heroLevel);
                break;
            }
        }
    }

    /// <summary>
    /// Spawns the NPC model under target when both table lookups succeed; the slot is tagged and
    /// activated either way, with heroIndex in m_Tag and IsNPCHero and HeroLevel as values. A
    /// reused NPC slot keeps its UIUserData, whose values are overwritten.
    /// </summary>
    private void UpdateAcquireHero(GameObject target, UIUserData userData, int heroIndex, int heroLevel)
    {
        CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex, true);
        if (charHeroInfo != null)
        {
            CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
            if (resCharHeroInfo != null)
            {
                target.SetActive(true);

                string modelName = resCharHeroInfo.Model;
                PoolManager.CreatePool(Utility.CombinePath("character", modelName), modelName, modelName, 1, PoolManager.PoolMode.Once);

                // The list is created here when none exists yet, e.g. when Init found no heroes
                // for this player.
                if (hero3dModel == null)
                    hero3dModel = new List<AcquireHero>();

                AcquireHero acquireHero = new AcquireHero();
                acquireHero.HeroIndex = heroIndex;
                acquireHero.HeroLevel = heroLevel;
                acquireHero.Instance = PoolManager.Spawn(resCharHeroInfo.Model);
                acquireHero.Instance.SetParent(target.transform);
                acquireHero.Instance.ResetLocalTransform();
                if (SingletonGO<AppMGR>.Instance.SettingInfo.MapSize >= 9)
                {
                    acquireHero.Instance.SetLocalScale(new Vector3(1.7f, 1.7f, 1.7f));
                }
                else
                {
                    acquireHero.Instance.SetLocalScale(Vector3.one);
                }

                hero3dModel.Add(acquireHero);
                var effSpawnScript = acquireHero.Instance.GetComponentInChildren<EffectSpawnByAnimation>(true);
                if(effSpawnScript != null)
                {
                    effSpawnScript.SkipEvent = true;
                }
            }
        }

        if (userData == null)
            userData = target.AddComponent<UIUserData>();

        userData.m_Tag = heroIndex;
        userData.SetValue("IsNPCHero", true);
        userData.SetValue("HeroLevel", heroLevel);

        target.SetActive(true);

    }

    /// <summary>
    /// Activates the first card slot whose type matches the id, including types set by UpdateCards,
    /// and appends it to activeCardList; then every active card away from its place tweens linearly
    /// over 0.5 s to the position of its index. Example: adding PASS after SALE makes PASS second,
    /// so it moves to the second position though it started as slot three.
    /// </summary>
    public void AddCard(int cardId)
    {
        Card.TYPE type = this.ParseCardIdToCardType(cardId);
        Card find = cardList.Find(item => item.type == type);

        // An already active card is left as it is, so adding the same id twice changes nothing.
        if (find != null && activeCardList.Contains(find) == false)
        {
            find.cardId = cardId;
            find.RootObj.SetActive(true);
            activeCardList.Add(find);

            for (int i = 0; i < activeCardList.Count; i++)
            {
                if (activeCardList[i].RootObj.transform.position != cardPosList[i])
                {
                    activeCardList[i].RootObj.transform.DOMove(cardPosList[i], 0.5f).SetEase(Ease.Linear);
                }
            }
        }
    }

    /// <summary>
    /// Hides the active card of the id's type, resets its cardId to -1 and closes the gap. Example:
    /// with SALE, PASS, DEFENCE active, removing SALE moves PASS to the first position and DEFENCE
    /// to the second. An id whose type is not active does nothing.
    /// </summary>
    public void RemoveCard(int cardId)
    {
        Card.TYPE type = this.ParseCardIdToCardType(cardId);
        Card find = activeCardList.Find(item => item.type == type);

        if (find != null)
        {
            find.cardId = -1;
            activeCardList.Remove(find);
            find.RootObj.SetActive(false);

            for (int i = 0; i < activeCardList.Count; i++)
            {
                if (activeCardList[i].RootObj.transform.position != cardPosList[i])
                {
                    activeCardList[i].RootObj.transform.DOMove(cardPosList[i], 0.5f).SetEase(Ease.Linear);
                }
            }
        }
    }

    /// <summary>
    /// Sets card slots by position from a full id list: slot i shows cardIdList[i] with its parsed
    /// type, slots past the list are cleared, and ids beyond three are ignored. activeCardList and
    /// positions are untouched, but slot types change, and later AddCard/RemoveCard lookups match
    /// against them.
    /// </summary>
    public void UpdateCards(List<int> cardIdList)
    {
        for (int i = 0; i < this.cardList.Count; i++)
        {
            if (i < cardIdList.Count)
            {
                Card.TYPE type = this.ParseCardIdToCardType(cardIdList[i]);
                cardList[i].ShowCard(cardIdList[i], type);
            }
            else
                cardList[i].Init();
        }
    }

    /// <summary>
    /// Maps the four known card ids to types; any other id gives NONE.
    /// </summary>
    private Card.TYPE ParseCardIdToCardType(int cardId)
    {
        Card.TYPE type = Card.TYPE.NONE;
        switch (cardId)
        {
            case 10019:
                type = Card.TYPE.SALE;
                break;

            case 10006:
                type = Card.TYPE.PASS;
                break;

            case 10009:
                type = Card.TYPE.SOS;
                break;

            case 10014:
                type = Card.TYPE.DEFENCE;
                break;
        }

        return type;
    }

    /// <summary>
    /// Collects ids of slots with a positive cardId, in slot order; cleared and removed slots hold
    /// -1 and are skipped.
    /// </summary>
    public List<int> GetOwnedCardIdList()
    {
        List<int> result = new List<int>();
        
        for (int i = 0; i < cardList.Count; i++)  {
            if (cardList[i].cardId > 0)  {
                result.Add(cardList[i].cardId);
            }
        }

        return result;
    }

    /// <summary>
    /// Syncs hero slot visibility with a turn-start response: a slot without UIUserData is hidden;
    /// a player slot shows only if heroes has an entry with its Idx and State 1, 3 or 4, an NPC
    /// slot only if npcHeroes has one. A null or empty list hides every slot of that kind. Example:
    /// a player slot tagged 12 with heroes holding Idx 12, State 2 is hidden.
    /// </summary>
    public void UpdateHero(List<ResponseTurnStartAction.HeroData> heroes, List<ResponseTurnStartAction.HeroData> npcHeroes)
    {
        for (int i = 0; i < m_RootHeros.Count; i++)
        {
            UIUserData userData = m_RootHeros[i].GetComponent<UIUserData>();
            if (userData == null)
            {
                m_RootHeros[i].SetActive(false);
                continue;
            }

            bool isActive = false;
            // Slot kind comes from the IsNPCHero key, which only UpdateAcquireHero sets.
            bool is_npc = userData.ContainsKey("IsNPCHero");

            if (heroes != null && heroes.Count > 0)
            {
                for (int j = 0; j < heroes.Count; j++)
                {
                    ResponseTurnStartAction.HeroData hero = heroes[j];
                    if (is_npc == false && userData.m_Tag == hero.Idx && (hero.State == 1 || hero.State == 3 || hero.State == 4))
                    {
                        isActive = true;
                        break;
                    }
                }
            }

            if (isActive == false && npcHeroes != null && npcHeroes.Count > 0)
            {
                for (int j = 0; j < npcHeroes.Count; j++)
                {
                    ResponseTurnStartAction.HeroData hero = npcHeroes[j];
                    if (is_npc == true && userData.m_Tag == hero.Idx && (hero.State == 1 || hero.State == 3 || hero.State == 4))
                    {
                        isActive = true;
                        break;
                    }
                }
            }

            m_RootHeros[i].SetActive(isActive);
        }
    }
}
