/*
 * Plays a chest-opening result screen that reveals rewards one at a time and then hands off to the
 * gacha result panel. Initialize must run first: it copies the rewards into a queue, shows only
 * the box model for the given box index, and fills the box and arena names. Start drives a
 * MonsterLove state machine, which calls methods named after each state with _Enter and _Update
 * suffixes. Spawn lasts until the animation stops, then Waiting loops until a confirm click or
 * back key moves it to ReOpen. Each ReOpen_Enter shows and removes the first queued reward.
 * ReOpen_Update repeats this while rewards remain, then replaces this view with the gacha panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client.UI {
    public sealed class GameUI_ResultChest : ViewController {
        /// <summary>
        /// One queued reward, copied from the incoming list so it can be shown and removed without
        /// touching that list.
        /// </summary>
        public class RewardItem {
            public int ItemType;
            public int ItemIndex = 0;
            public int ItemCount;
        }
        // ------------------------------------------------------------------------------
        // COMPONENTS & DATAS
        // ------------------------------------------------------------------------------
        private List<RewardItem> m_RewardCommonItemList = new List<RewardItem>();

        [SerializeField]
        private GameObject m_RootItemIcon;
        [SerializeField]
        private UILabel m_ArenaName;
        [SerializeField]
        private UILabel m_BoxName;

        // 박스 오브젝트
        [SerializeField]
        private List<GameObject> m_BodyList = new List<GameObject>();

        /// <summary>
        /// Body, closed-lid and open-lid lists are indexed together by Initialize, so each needs an
        /// entry at every index GetResBoxIdx can return.
        /// </summary>
        [SerializeField]
        private List<GameObject> m_LidCloseList = new List<GameObject>();

        [SerializeField]
        private List<GameObject> m_LidOpenList = new List<GameObject>();
        /// <summary>
        /// States that the state machine switches between; its Enter and Update callbacks are found
        /// by these names.
        /// </summary>
        public enum States {
            Spawn,
            Waiting,
            Open,
            ReOpen,
            OpenIdle
        }

        /// <summary>
        /// The caller's full reward list, kept for the gacha panel while m_RewardCommonItemList is
        /// emptied by the reveals.
        /// </summary>
        List<IngameResultRewardItem> data;

        int StageIdx;

        /// <summary>
        /// -1 until Initialize assigns the box item index.
        /// </summary>
        protected int m_BoxIdx = -1;
        private Animation m_BoxAnim;

        private MonsterLove.StateMachine.StateMachine<States> m_Fsm;
        // ------------------------------------------------------------------------------
        // UNITY FUNC
        // ------------------------------------------------------------------------------
        private void Start()
        {
            AllowBackKey = true;
            // The Animation on this same object drives every state transition through isPlaying
            // checks.
            m_BoxAnim = GetComponent<Animation>();

            // Binding to this instance makes the machine call Spawn_Update, Waiting_Enter,
            // ReOpen_Enter and the other state methods.
            m_Fsm = MonsterLove.StateMachine.StateMachine<States>.Initialize(this);

            m_Fsm.ChangeState(States.Spawn);
        }

        #region Spawn
        private void Spawn_Update()
        {
            if(!m_BoxAnim.isPlaying) {
                m_Fsm.ChangeState(States.Waiting);
            }
        }

        void Waiting_Enter() {
            // ClampForever makes the open clip hold its last frame instead of snapping back when
            // it ends.
            m_BoxAnim["gameui_result_chest_open"].wrapMode = WrapMode.ClampForever;
            m_BoxAnim.CrossFade("gameui_result_chest_waiting");
        }

        void Open_Enter() {
            m_BoxAnim.CrossFade("gameui_result_chest_open");
        }

        void Open_Update() {
            if(!m_BoxAnim.isPlaying) {
                m_Fsm.ChangeState(States.ReOpen);
            }
        }

        /// <summary>
        /// The first reveal plays sound 01 and then 02 after a short delay; every later reveal
        /// plays only 02.
        /// </summary>
        bool m_IsfirstBoxOpen = false;
        void ReOpen_Enter() {
            if(!m_IsfirstBoxOpen) {
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_CHEST_OPEN_01", SoundInfoData.SoundType.FX);

                StartCoroutine(DelayOpenSound());
                m_IsfirstBoxOpen = true;
            }
            else 
            {
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_CHEST_OPEN_02", SoundInfoData.SoundType.FX);
            }

            AnimationState animState = m_BoxAnim["gameui_result_chest_reopen"];
            // The reopen clip runs 1.3 times its authored speed.
            animState.speed = 1.3f;
            m_BoxAnim.Play("gameui_result_chest_reopen");

            // OpenItem removes the shown reward, so each call shortens the queue by one.
            OpenItem();
        }

        IEnumerator DelayOpenSound() {
            // Spaces the second open sound 0.2 seconds after the first.
            yield return new WaitForSeconds(0.2f);
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_CHEST_OPEN_02", SoundInfoData.SoundType.FX);
        }

        void ReOpen_Update() {
            if (!m_BoxAnim.isPlaying) {
                // While rewards remain, ReOpen_Enter is called directly rather than through a
                // state change, since the machine is already in ReOpen. With 3 rewards: the entry
                // shows #1 (2 left), then #2 (1 left), then #3 (0 left), and the hand-off happens
                // after the third animation ends.
                if(m_RewardCommonItemList.Count > 0) {
                    ReOpen_Enter();
                    return;
                }
                
                // This view is removed before the gacha panel is loaded in its place.
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController (this);

                var mgui = (MainUI_Gacha_Result)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
                Global.AssetBundlePathes.Ui_Prefab_Lobby, 
                "panel(lobby_ui_shop_gacha)",
                null,
                null,
                null,
                null,
                false
                );

                if (mgui != null)
                {
                    // The panel gets the original full list and stage, not the emptied queue.
                    mgui.Init(data, StageIdx);
                }
                

            }
        }
        #endregion

        // ------------------------------------------------------------------------------
        // ViewController Methods
        // ------------------------------------------------------------------------------
        protected override void BackButton() {
            // Start sets AllowBackKey, so from then on the back key acts as a confirm click.
            if (AllowBackKey) {
                OnRewardComfirmClick ();
            }
        }

        public void OnRewardComfirmClick() {
            // Confirm works only in Waiting or OpenIdle; clicks during Spawn or an active reveal
            // are ignored, so a reveal can't be restarted midway.
            if(m_Fsm.State == States.OpenIdle || m_Fsm.State == States.Waiting) {
                m_Fsm.ChangeState(States.ReOpen);
            }
        }

        public override void DestroyContents() {
        }

        public override void CreateContents() {
        }

        public void Initialize(List<IngameResultRewardItem> updateRewardInfoList, int boxIdx, int guide, int stageIdx) {
            m_BoxIdx = boxIdx;
            StageIdx = stageIdx;
            //reward itemdata setting
            data = updateRewardInfoList;
            // Rewards are appended in list order, and OpenItem always takes index 0, so they are
            // revealed in the order given.
            for (int i = 0; i < updateRewardInfoList.Count; i++)
            {
                var commonitemData = new RewardItem();
                commonitemData.ItemIndex = updateRewardInfoList[i].ItemIdx;
                commonitemData.ItemCount = updateRewardInfoList[i].ItemCnt;
                commonitemData.ItemType = updateRewardInfoList[i].ItemType;
                m_RewardCommonItemList.Add(commonitemData);
            }

            // open box
            for(int i = 0; i < m_BodyList.Count; i++) {
                // Every variant is hidden first so that only the model for this box ends up
                // active, whatever the prefab had enabled.
                m_BodyList[i].SetActive(false);
            }

            for(int i = 0; i < m_LidCloseList.Count; i++) {
                m_LidCloseList[i].SetActive(false);
            }

            for(int i = 0; i < m_LidOpenList.Count; i++) {
                m_LidOpenList[i].SetActive(false);
            }


            int idx = 0;
            // Converts the box item index into the slot used for all three model lists.
            idx = ComUtils.GetResBoxIdx(m_BoxIdx);
            m_BodyList[idx].SetActive(true);
            m_LidCloseList[idx].SetActive(true);
            m_LidOpenList[idx].SetActive(true);

            // A box with no item-table entry leaves the name label as it was.
            CItemNewInfo itemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(m_BoxIdx);
            if (itemNewInfo != null) 
            {
                m_BoxName.text = SingletonGO<StrMGR>.Instance.GetString(itemNewInfo.NameStrIdx);
            }

            var eventInfoData = SingletonGO<TableMGR>.Instance.PvpStageInfoData.FindFromMatchStageIDX(stageIdx);
            // The stage must exist in PvpStageInfoData, because its StageLV is read without a null
            // check and fills {0} of the arena string.
            m_ArenaName.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 107), eventInfoData.StageLV);
            
        }

        void OpenItem() {
            // Only the head of the queue is shown per call; an empty or null queue does nothing.
            if (m_RewardCommonItemList != null && m_RewardCommonItemList.Count > 0)
            {
                m_RootItemIcon.SetActive(true);

                RewardItem rewardItem = m_RewardCommonItemList[0];

                UILabel nameLabel = null, countLabel = null;
                UISprite charGradeSprite = null, opGradeSprite = null,
                         itemBGSprite=null, itemFrameSprite=null;
                UITexture charTexture = null, opTexture = null;
                // The search includes inactive children and keeps the first child of each name,
                // binding each named slot once; the name label is filled as soon as it is found.
                foreach (Transform childTransform in m_RootItemIcon.GetComponentsInChildren<Transform>(true)) {
                    if (nameLabel == null && childTransform.name.Equals("name")) {
                        nameLabel = childTransform.GetComponent<UILabel>();
                        nameLabel.text = ComUtils.GetItemName(rewardItem.ItemType, rewardItem.ItemIndex);
                    } else if (charGradeSprite == null && childTransform.name.Equals("character_grade")) {
                        charGradeSprite = childTransform.GetComponent<UISprite>();
                    } else if (charTexture == null && childTransform.name.Equals("character_icon")) {
                        charTexture = childTransform.GetComponent<UITexture>();
                    } else if (opGradeSprite == null && childTransform.name.Equals("oparts_grade")) {
                        opGradeSprite = childTransform.GetComponent<UISprite>();
                    } else if (opTexture == null && childTransform.name.Equals("oparts_icon")) {
                        opTexture = childTransform.GetComponent<UITexture>();
                    } else if(itemBGSprite == null && childTransform.name.Equals("icon_bg")){
                        itemBGSprite = childTransform.GetComponent<UISprite>();
                    } else if(itemFrameSprite == null && childTransform.name.Equals("icon_frame")){
                        itemFrameSprite = childTransform.GetComponent<UISprite>();
                    } else if (countLabel == null && childTransform.name.Equals("value")) {
                        countLabel = childTransform.GetComponent<UILabel>();
                    }
                }

                // Count is shown with an x prefix, for example 5 becomes "x5"; a child named
                // "value" must exist.
                countLabel.text = string.Format("x{0}", rewardItem.ItemCount);

                // Characters use the character icon and grade; ooparts use the ooparts icon and
                // grade; the listed numeric types show a plain icon with no grade; the synthesis
                // and upgrade types choose further by their adventure item type.
                switch(rewardItem.ItemType)
                {
                    case H_ITEM_TYPE.CHAR:
                        {
                            charTexture.mainTexture = ComUtils.GetItemIcon(rewardItem.ItemType, rewardItem.ItemIndex);
                            charTexture.gameObject.SetActive(true);
                            charGradeSprite.gameObject.SetActive(true);
                            opTexture.gameObject.SetActive(false);
                            opGradeSprite.gameObject.SetActive(false);
                            charGradeSprite.spriteName = ComUtils.GetItemGrade(rewardItem.ItemType, rewardItem.ItemIndex);

                            var info = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(rewardItem.ItemIndex);
                            // Sprite names are a fixed prefix followed by the lowercased result of
                            // CharacterGradeConverter for the card's grade.
                            itemBGSprite.spriteName = $"{"img_character_bg_grade_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(info.Grade).ToLower()}";
                            itemFrameSprite.spriteName = $"{"img_character_frame_grade_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(info.Grade).ToLower()}";
                            }
                        break;
                    case H_ITEM_TYPE.OOPARTS:
                        {
                            opTexture.mainTexture = ComUtils.GetItemIcon(rewardItem.ItemType, rewardItem.ItemIndex);
                            charTexture.gameObject.SetActive(false);
                            charGradeSprite.gameObject.SetActive(false);
                            opTexture.gameObject.SetActive(true);
                            opGradeSprite.gameObject.SetActive(true);
                            opGradeSprite.spriteName = ComUtils.GetItemGrade(rewardItem.ItemType, rewardItem.ItemIndex);

                            var info = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(rewardItem.ItemIndex);
                            itemBGSprite.spriteName = $"{"img_ooparts_back_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(info.grade).ToLower()}";
                            itemFrameSprite.spriteName = $"{"img_ooparts_frame_grade_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(info.grade).ToLower()}";
                        }                        
                        break;
                    case 81:
                    case 82:
                    case 83:
                    case 1:
                    case 31:
                    case 41:
                    case 71:
                    case 91:
                    case 801:
                    case 1031:
                    case 1041:
                        {
                            opTexture.mainTexture = ComUtils.GetItemIcon(rewardItem.ItemType, rewardItem.ItemIndex);
                            charTexture.gameObject.SetActive(false);
                            charGradeSprite.gameObject.SetActive(false);
                            opTexture.gameObject.SetActive(true);
                            opGradeSprite.gameObject.SetActive(false);
                            itemBGSprite.spriteName = $"{"img_item_bg"}";
                            itemFrameSprite.spriteName = $"{"img_item_frame"}";
                        }
                        break;
                    case H_ITEM_TYPE.ITEM_CHAR_SYNTHESIS:
                    case H_ITEM_TYPE.ITEM_OOPARTS_SYNTHESIS:
                    case H_ITEM_TYPE.ITEM_HERO_UPGRADE:
                        {
                            opTexture.mainTexture = ComUtils.GetItemIcon(rewardItem.ItemType, rewardItem.ItemIndex);
                            charTexture.gameObject.SetActive(false);
                            charGradeSprite.gameObject.SetActive(false);
                            opTexture.gameObject.SetActive(true);
                            opGradeSprite.gameObject.SetActive(false);
                            var info = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(rewardItem.ItemIndex);
                            // The adventure item's own type picks the badge style: 101 uses the
                            // character grade badge, 201 the ooparts badge, and 301 a star strip;
                            // any other value shows the icon with no badge or frame change.
                            switch(info.ItemType)
                            {
                                case 101:
                                    {
                                        charGradeSprite.gameObject.SetActive(true);
                                        // Only the 101 and 301 branches set the shared badge's
                                        // position and size, and those values stay on it for any
                                        // later reveal.
                                        charGradeSprite.transform.localPosition = new Vector3(-50f, 49f);
                                        charGradeSprite.width = 80;
                                        charGradeSprite.height = 80;
                                        charGradeSprite.spriteName = $"{"grade_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(info.Grade).ToLower()}";
                                        itemBGSprite.spriteName = $"{"img_character_bg_grade_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(info.Grade).ToLower()}";
                                        itemFrameSprite.spriteName = $"{"img_character_frame_grade_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(info.Grade).ToLower()}";
                                    }
                                    break;
                                case 201:
                                    {
                                        opGradeSprite.gameObject.SetActive(true);
                                        opGradeSprite.spriteName = $"{"oopart_grade_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(info.Grade).ToLower()}";
                                        itemBGSprite.spriteName = $"{"img_ooparts_back_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(info.Grade).ToLower()}";
                                        itemFrameSprite.spriteName = $"{"img_ooparts_frame_grade_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(info.Grade).ToLower()}";
                                    }
                                    break;
                                case 301:
                                    {
                                        charGradeSprite.gameObject.SetActive(true);


                                        charGradeSprite.transform.localPosition = new Vector3(0f, 49f);
                                        // The star sprite uses the raw Grade number, not the
                                        // converter's text.
                                        charGradeSprite.spriteName = $"{"img_hero_star_"}{info.Grade}";
                                        charGradeSprite.width = 106;
                                        charGradeSprite.height = 24;

                                        itemBGSprite.spriteName = $"{"img_item_bg"}";
                                        itemFrameSprite.spriteName = $"{"img_item_frame"}";
                                    }
                                    break;
                            }
                        }
                        break;
                }

                // Removing the shown reward lets ReOpen_Update tell from the count whether another
                // reveal is needed.
                m_RewardCommonItemList.Remove(rewardItem);
            }
        }
    }
}
