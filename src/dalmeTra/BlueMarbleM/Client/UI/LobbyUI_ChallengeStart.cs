/*
 * Runs the lobby's challenge waiting screen. Init takes the server's challenge record and picks
 * one of three panel variants (hero, collabo or the default) by the account's current challenge
 * type. It then fills the win gauge, win counter, loss markers and the current, next and milestone
 * rewards from table data. Init also picks the entry animation: a fresh visit plays the stage
 * intro in coChallenge, and a return from a game either moves the camera on after a win or shows
 * the losses in place. The start, milestone-claim and claim-all buttons send web requests while
 * input is blocked through UICamera.ignoreAllEvents and AllowBackKey, and their response handlers
 * update the same widgets and unblock input. Most handlers read m_recInfo and the start and cancel
 * buttons chosen by Init, so Init must run before them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
   /// <summary>
   /// Derives from ViewController and overrides DestroyContents and BackButton. It uses the
   /// inherited AllowBackKey flag together with UICamera.ignoreAllEvents to block input while
   /// requests and animations run.
   /// </summary>
   public sealed class LobbyUI_ChallengeStart : ViewController
   {
      /// <summary>
      /// Assigned in Awake and reset to null in OnDestroy, so it refers to the most recently
      /// awakened instance and is null once that instance is destroyed.
      /// </summary>
      public static LobbyUI_ChallengeStart Instance = null;

      [SerializeField]
      private GameObject loadingObject;
      [SerializeField]
      private UISprite loadingBg;

      private GameObject m_ChallengeBG = null;
      /// <summary>
      /// Challenge record from the latest Init call; the start, claim and reward handlers read
      /// their indexes and their win and loss counts from it.
      /// </summary>
      private WebResponseChallengeList.ChallengeData.ChallengeInfo m_recInfo;

      public GameObject m_BackObj;
      public UILabel m_BackTitle;
      public UISprite m_CollaboTitle;
      public UILabel m_HeroTitle;
      public UILabel m_AlwaysTitle;
      public UILabel m_CollaboWinCnt;
      public UILabel m_HeroWinCnt;
      public UILabel m_AlwaysMainWinCnt;

      public GameObject m_CollaboObj;
      public Animation m_CollaboObjAni;
      public GameObject m_HeroObj;
      public Animation m_HeroObjAni;
      public GameObject m_AlwaysObj;
      public Animation m_AlwaysObjAni;

      /// <summary>
      /// Loss markers for the collabo, hero and default panels. Init reaches index 5 of every list
      /// when MaxLoseCount is 1 or 2, so each list needs at least six entries; later only the list
      /// for the current challenge type is revealed.
      /// </summary>
      public List<GameObject> m_CollaboLoseList = new List<GameObject>();
      public List<GameObject> m_LoseList = new List<GameObject>();  
      public List<GameObject> m_AlwaysLoseList = new List<GameObject>();
      /// <summary>
      /// Divider marks on the win gauge; Init positions the first MaxWinCount - 1 of them and hides
      /// the rest.
      /// </summary>
      public List<Transform> m_GaugeLineList = new List<Transform>();
      public UIItemDisplayListInfo m_CollaboCurReward;
      public UIItemDisplayListInfo m_CollaboNextReward;
      public UIItemDisplayListInfo m_CurReward;
      public UIItemDisplayListInfo m_NextReward;
      public UIItemDisplayListInfo m_AlwaysCurReward;
      public UIItemDisplayListInfo m_AlwaysNextReward;
      /// <summary>
      /// These lists are indexed in parallel with winRewardItemInfoList: entry i of each belongs to
      /// the i-th milestone in ascending win-count order. Init fills labels and icons for at most
      /// the first three.
      /// </summary>
      public List<GameObject> m_AddRewardGameObjectList = new List<GameObject>();
      public List<UILabel> m_NextAddRewardText = new List<UILabel>();
      public List<UILabel> m_NextAddRewardCountText = new List<UILabel>();
      public List<UITexture> m_NextAddRewardTexture = new List<UITexture>();
      public List<UIEventTrigger> m_ChallengeItemBtn = new List<UIEventTrigger>();
      public List<UISprite> m_ChallengeItemCheck = new List<UISprite>();
      public List<UISprite> m_ChallengeItemGetPossible = new List<UISprite>();
      public List<UITexture> m_ChallengeItemReward = new List<UITexture>();

      public GameObject m_CollaboStartBtn;
      public GameObject m_CollaboCancelBtn;
      public GameObject m_HeroStartBtn;
      public GameObject m_HeroCancelBtn;
      public GameObject m_AlwaysStartBtn;
      public GameObject m_AlwaysCancelBtn;
      public GameObject m_GetItemBtn;

      public GameObject m_AddRewardRoot;
      public UIProgressBar m_ProgressBar;
      public UILabel m_ChallengeCountTitle;
      public UILabel m_ChallengeCount;

      /// <summary>
      /// Shared game-result object from UserAccount. Its IsEnterFromGame flag decides in Init
      /// whether the intro or the post-game result plays, and it is set true when matchmaking
      /// starts.
      /// </summary>
      private ResultGame m_ResultInfo;
      /// <summary>
      /// Both are copied from the lobby scene only when Init handles a return from a game;
      /// coMoveNextStage depends on them being set.
      /// </summary>
      private Transform m_CameraTransform;
      private List<Transform> m_StageTransform = null;
      /// <summary>
      /// Public for the inspector, but Init replaces it with the lobby scene's bridge effect list;
      /// entry k is lit once k + 1 wins have been reached.
      /// </summary>
      public List<GameObject> m_FxBrdige;

      /// <summary>
      /// Milestone rewards of the current challenge kind, sorted by WinCount and limited to rows
      /// that carry a reward item; rebuilt on every Init.
      /// </summary>
      private List<CChallengeStageInfo> winRewardItemInfoList = new List<CChallengeStageInfo>();
      /// <summary>
      /// Target of the pending single-claim request: a list index, -1 for claim-all, or -10 after a
      /// successful claim has been handled.
      /// </summary>
      private int WinCountIdx = 0;

      /// <summary>
      /// Aliases to the start and cancel buttons of the variant chosen in Init; later handlers
      /// toggle these instead of the type-specific fields, and m_StartBtn stays null until Init
      /// assigns it.
      /// </summary>
      private GameObject m_StartBtn;
      public GameObject m_CancelBtn;

      private void Awake()
      {
         // Language 0 gets the narrower 311-unit loading background; any other language setting
         // gets 410.
         if (AppSettings.Instance.CurrentLanguage == 0)
         {
            loadingBg.width = 311;
         }
         else
         {
            loadingBg.width = 410;
         }
         Instance = this;
         // Hooks a sound onto each of the three panels' opening animations through SoundManager,
         // once per instance, so every later opening reuses the same setup.
         UnityHelper.MonoSingleton<SoundManager>.Instance.SetAniAddEventSound(m_CollaboObjAni, "ui_challenge_start_open", 1.4f, "FXWinSoundOn");
         UnityHelper.MonoSingleton<SoundManager>.Instance.SetAniAddEventSound(m_HeroObjAni, "ui_eventchallenge_start_open", 1.4f, "FXWinSoundOn");
         UnityHelper.MonoSingleton<SoundManager>.Instance.SetAniAddEventSound(m_AlwaysObjAni, "ui_charchallenge_start_open", 1.4f, "FXWinSoundOn");
      }

      private void OnDestroy()
      {
         Instance = null;
      }

      private void OnEnable()
      {
         // Subscribed only while enabled; OnDisable removes the same handler, so a disabled or
         // destroyed screen does not react to game entry.
         SocketMGR.OnEnterIngame += OnRightBefor_EnterInGame;
      }

      private void OnDisable()
      {
         SocketMGR.OnEnterIngame -= OnRightBefor_EnterInGame;
      }

      /// <summary>
      /// Undoes the lobby-scene changes made by Init: the plain background returns when the 3D
      /// earth is off, the adventure camera animation and earth model are re-enabled and the
      /// challenge background is hidden. m_ChallengeBG is assigned only in Init, so Init must have
      /// run first.
      /// </summary>
      public override void DestroyContents()
      {
         if(!LobbySceneController.Instance.IsUseEarth3D())
            LobbySceneController.Instance.PlainBGSetActive(true);

         LobbySceneController.Instance.m_AdventureCameraAnimation.gameObject.SetActive(true);

         m_ChallengeBG.SetActive(false);
         LobbySceneController.Instance.SetEarthModelEnable(true);

      }

      public void Init(WebResponseChallengeList.ChallengeData.ChallengeInfo recInfo, bool fristStart = false)
      {
         // The plain background is hidden only when the 3D earth is not in use and the background
         // is currently active; DestroyContents shows it again.
         if (!LobbySceneController.Instance.IsUseEarth3D())
         {
            if (LobbySceneController.Instance.PlainBG.gameObject.activeSelf)
            {
               LobbySceneController.Instance.PlainBGSetActive(false);
            }
         }


         LobbySceneController.Instance.m_AdventureCameraAnimation.gameObject.SetActive(false);

         if (fristStart)
         {
            // Only on a first start: plays the seed-subtract effect, passing the seed icon
            // transform and 1.5f.
            LobbySceneController.Instance.performanceSubtractSeed(LobbySceneController.Instance.m_SeedIconTransform, 1.5f, true);
         }
  
         this.m_recInfo = recInfo;
         // Result info is read from the account on every call; its IsEnterFromGame flag is checked
         // near the end of Init.
         this.m_ResultInfo = SingletonGO<UserAccount>.Instance.ThisResultGame;
         CChallengeKindInfo challengeData = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(m_recInfo.ChallengeKindIdx);

         // All bridge effects start hidden; coChallenge or coMoveNextStage lights the ones for
         // stages already won.
         m_ChallengeBG = LobbySceneController.Instance.m_ChallengeBG;
         m_FxBrdige = LobbySceneController.Instance.m_FXBridge;
         for (int i = 0; i < m_FxBrdige.Count; i++)
         {
            m_FxBrdige[i].SetActive(false);
         }
         // Camera starts at a fixed position; the return-from-game branch below replaces it with a
         // stage position.
         LobbySceneController.Instance.m_CameraTransform.position = new Vector3(0, 0, 5);

         m_ChallengeBG.SetActive(true);
         m_BackTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 74);

         // All three panel variants start hidden; SetOpenObjType or the loss branch later reveals
         // the one matching the challenge type.
         m_AlwaysObj.SetActive(false);
         m_HeroObj.SetActive(false);
         m_CollaboObj.SetActive(false);

         UIItemDisplayListInfo curReward;
         UIItemDisplayListInfo nextReward;
         // Hero, Collabo and every other type each pick their own title, win-count label, reward
         // widgets and start and cancel buttons. The rest of Init and the later handlers use the
         // ones chosen here.
         if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Hero)
         {
            m_HeroTitle.text = SingletonGO<StrMGR>.Instance.GetString(challengeData.ChallengeNameStr);
            m_HeroWinCnt.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), m_recInfo.CurWinCount.ToString());
            curReward = m_CurReward;
            nextReward = m_NextReward;

            m_StartBtn = m_HeroStartBtn;
            m_CancelBtn = this.m_HeroCancelBtn;
         }
         else if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Collabo)
         {
            // Only kinds 70001, 70002 and 70003 change the title sprite; any other collabo kind
            // keeps whatever sprite the widget already had.
            switch (m_recInfo.ChallengeKindIdx)
            {
               case 70001:
                  m_CollaboTitle.spriteName = "img_collabo_challenge_mudo";
                  break;
               case 70002:
                  m_CollaboTitle.spriteName = "img_collabo_challenge_yulgang";
                  break;
               case 70003:
                  m_CollaboTitle.spriteName = "img_collabo_challenge_rapper";

                  break;
            }
            // Resizes the widget to the natural size of the newly set sprite.
            m_CollaboTitle.MakePixelPerfect();

            m_CollaboWinCnt.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), m_recInfo.CurWinCount.ToString());
            curReward = m_CollaboCurReward;
            nextReward = m_CollaboNextReward;

            m_StartBtn = m_CollaboStartBtn;
            m_CancelBtn = m_CollaboCancelBtn;
         }
         else
         {
            m_AlwaysTitle.text = SingletonGO<StrMGR>.Instance.GetString(challengeData.ChallengeNameStr);
            m_AlwaysMainWinCnt.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), m_recInfo.CurWinCount.ToString());
            curReward = m_AlwaysCurReward;
            nextReward = m_AlwaysNextReward;

            m_StartBtn = m_AlwaysStartBtn;
            m_CancelBtn = this.m_AlwaysCancelBtn;
         }

         // The earth model stays off while this screen is open; DestroyContents turns it back on.
         LobbySceneController.Instance.SetEarthModelEnable(false);

         // Splits the 495-unit gauge into MaxWinCount equal steps, with line i at height (i + 1) *
         // step - 247. For MaxWinCount 5 the step is 99 and the four lines sit at -148, -49, 50
         // and 149; entries from index 4 on are hidden.
         float GaugeDistance = 495f / m_recInfo.MaxWinCount;
         for (int i = 0; i < m_GaugeLineList.Count; i++)
         {
            if (i < (m_recInfo.MaxWinCount - 1))
            {
               m_GaugeLineList[i].transform.localPosition = new Vector3(-1, ((i + 1) * GaugeDistance) - 247, 0);
            }
            else
            {
               m_GaugeLineList[i].gameObject.SetActive(false);
            }
         }

         // A challenge is finished when wins or losses reach their maximum. In both cases the
         // success sound plays, the start and cancel buttons are hidden and the claim-all button
         // is shown.
         if ((m_recInfo.CurWinCount == m_recInfo.MaxWinCount) || (m_recInfo.CurLoseCount == m_recInfo.MaxLoseCount))
         {
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("CHALLENGE_SUCCESS", SoundInfoData.SoundType.FX);
            m_StartBtn.SetActive(false);
            m_CancelBtn.SetActive(false);
            m_GetItemBtn.SetActive(true);

            if (m_recInfo.CurLoseCount == m_recInfo.MaxLoseCount)
            {
               // On a loss-out the account's challenge indexes are set first, then a retry popup
               // opens with the win counts and retry item, and this Init method is passed in as
               // its callback.
               SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeIndex = m_recInfo.ChallengeIdx;
               SingletonGO<UserAccount>.Instance.UserChallengeIndex = m_recInfo.UserChallengeIdx;
               var popup = (UI_ChallegeRetryPopup)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
               Global.AssetBundlePathes.Ui_Prefab_Popup,
               "UI_ChallengeRetry_Popup",
               null);
               popup.Init(m_recInfo.ChallengeKindIdx, m_recInfo.CurWinCount, m_recInfo.MaxWinCount, m_recInfo.RetryItem, Init);
            }
         }
         else
         {
            // An unfinished challenge shows only the start button; the cancel button appears after
            // a successful start request.
            m_StartBtn.SetActive(true);
            m_CancelBtn.SetActive(false);
            m_GetItemBtn.SetActive(false);
         }

         m_ChallengeCountTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 340);
         // Shows wins over maximum, for example 3/5.
         m_ChallengeCount.text = m_recInfo.CurWinCount + "/" + m_recInfo.MaxWinCount;

         // Stage rows for the current win count and the one after it; the second is read only
         // while wins are below the maximum.
         CChallengeStageInfo challengeStageInfo = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(m_recInfo.ChallengeKindIdx, m_recInfo.CurWinCount);
         CChallengeStageInfo nextStageInfo = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(m_recInfo.ChallengeKindIdx, m_recInfo.CurWinCount + 1);
         List<CChallengeStageInfo> challengeInfoList = SingletonGO<TableMGR>.Instance.GetChallengeWinRewardInfoByChallengeKindIdx(m_recInfo.ChallengeKindIdx);

         winRewardItemInfoList.Clear();
         // Sorting comes before filtering, so the kept milestones stay in ascending WinCount
         // order. The claim loop below relies on that order when it stops at the first unreached
         // milestone.
         challengeInfoList.Sort(SortAddReward);
         for (int i = 0; i < challengeInfoList.Count; i++)
         {
            // 추가 보상이 있는 경우만 리스트에 추가
            if (challengeInfoList[i].WinRewardItemIdx != -1)
            {
               winRewardItemInfoList.Add(challengeInfoList[i]);
            }
         }

         // Trims the loss-marker slots to MaxLoseCount in all three variants. With 1, markers 4
         // and 5 are hidden and marker 3 takes marker 4's position; with 2, marker 5 is hidden and
         // markers 3 and 4 go to x -23 and 23 at y -184. Other values keep the prefab layout.
         switch (m_recInfo.MaxLoseCount)
         {
            case 1:
               m_CollaboLoseList[4].SetActive(false);
               m_CollaboLoseList[5].SetActive(false);
               m_LoseList[4].SetActive(false);
               m_LoseList[5].SetActive(false);
               m_AlwaysLoseList[4].SetActive(false);
               m_AlwaysLoseList[5].SetActive(false);

               m_LoseList[3].transform.localPosition = m_LoseList[4].transform.localPosition;
               m_AlwaysLoseList[3].transform.localPosition = m_AlwaysLoseList[4].transform.localPosition;
               m_CollaboLoseList[3].transform.localPosition = m_CollaboLoseList[4].transform.localPosition;
               break;
            case 2:
               m_CollaboLoseList[5].SetActive(false);
               m_CollaboLoseList[3].transform.localPosition = new Vector3(-23, -184, 0);
               m_CollaboLoseList[4].transform.localPosition = new Vector3(23, -184, 0);

               m_LoseList[5].SetActive(false);
               m_LoseList[3].transform.localPosition = new Vector3(-23, -184, 0);
               m_LoseList[4].transform.localPosition = new Vector3(23, -184, 0);

               m_AlwaysLoseList[5].SetActive(false);
               m_AlwaysLoseList[3].transform.localPosition = new Vector3(-23, -184, 0);
               m_AlwaysLoseList[4].transform.localPosition = new Vector3(23, -184, 0);
               break;
         }

         // Three reward slots per row. Markers 0 to 2 of the active variant are hidden here, so
         // the later loss reveal can show the first CurLoseCount of them.
         for (int i = 0; i < 3; ++i)
         {
            // 최초 보상 영역
            if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Hero)
               m_LoseList[i].SetActive(false);
            else if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Collabo)
               m_CollaboLoseList[i].SetActive(false);
            else
               m_AlwaysLoseList[i].SetActive(false);

            // A slot whose texture entry is null is skipped. Otherwise its icon starts hidden and
            // is shown only if both table lookups succeed, so an unknown item leaves the slot
            // empty.
            UITexture rewardItemTexture = curReward.TextureList[i];
            if (rewardItemTexture != null)
            {
               UILabel rewardItemLabel = curReward.LabelList[i];
               rewardItemTexture.gameObject.SetActive(false);
               switch (i)
               {
                  case 0:
                     {
                        // Reward is read as triples: slot 0 uses element 0 as the item index and
                        // element 2 as the count, slot 1 uses 3 and 5, and slot 2 uses 6 and 8.
                        // The middle element of each triple is not read here.
                        CItemNewInfo itemNewData = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(challengeStageInfo.Reward[0]);
                        CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(challengeStageInfo.Reward[0]);

                        if (itemNewData != null && resItemInfo != null)
                        {
                           rewardItemLabel.text = SingletonGO<StrMGR>.Instance.GetString(itemNewData.NameStrIdx) + " x" + challengeStageInfo.Reward[2].ToString();
                           rewardItemTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);
                           rewardItemTexture.gameObject.SetActive(true);
                        }
                     }
                     break;
                  case 1:
                     {
                        CItemNewInfo itemNewData = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(challengeStageInfo.Reward[3]);
                        CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(challengeStageInfo.Reward[3]);

                        if (itemNewData != null && resItemInfo != null)
                        {
                           rewardItemLabel.text = SingletonGO<StrMGR>.Instance.GetString(itemNewData.NameStrIdx) + " x" + challengeStageInfo.Reward[5].ToString();
                           rewardItemTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);
                           rewardItemTexture.gameObject.SetActive(true);
                        }
                     }
                     break;
                  case 2:
                     {
                        CItemNewInfo itemNewData = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(challengeStageInfo.Reward[6]);
                        CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(challengeStageInfo.Reward[6]);

                        if (itemNewData != null && resItemInfo != null)
                        {
                           rewardItemLabel.text = SingletonGO<StrMGR>.Instance.GetString(itemNewData.NameStrIdx) + " x" + challengeStageInfo.Reward[8].ToString();
                           rewardItemTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);
                           rewardItemTexture.gameObject.SetActive(true);
                        }
                     }
                     break;
               }
            }

            // 다음 보상 영역
            UITexture nextRewardItemTexture = nextReward.TextureList[i];
            // Next-reward icons are hidden first and filled only while CurWinCount is below
            // MaxWinCount, so a finished challenge shows no next reward.
            if (nextRewardItemTexture != null)
            {
               nextRewardItemTexture.gameObject.SetActive(false);
               if (m_recInfo.CurWinCount < m_recInfo.MaxWinCount)
               {
                  UILabel nextRewardItemLabel = nextReward.LabelList[i];
                  switch (i)
                  {
                     case 0:
                        {
                           // Same triple layout as the current reward, read from the stage row for
                           // CurWinCount + 1.
                           CItemNewInfo itemNewData = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(nextStageInfo.Reward[0]);
                           CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(nextStageInfo.Reward[0]);

                           if (itemNewData != null && resItemInfo != null)
                           {
                              nextRewardItemLabel.text = SingletonGO<StrMGR>.Instance.GetString(itemNewData.NameStrIdx) + " x" + nextStageInfo.Reward[2].ToString();
                              nextRewardItemTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);
                              nextRewardItemTexture.gameObject.SetActive(true);
                           }
                        }
                        break;
                     case 1:
                        {
                           CItemNewInfo itemNewData = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(nextStageInfo.Reward[3]);
                           CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(nextStageInfo.Reward[3]);

                           if (itemNewData != null && resItemInfo != null)
                           {
                              nextRewardItemLabel.text = SingletonGO<StrMGR>.Instance.GetString(itemNewData.NameStrIdx) + " x" + nextStageInfo.Reward[5].ToString();
                              nextRewardItemTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);
                              nextRewardItemTexture.gameObject.SetActive(true);
                           }
                        }
                        break;
                     case 2:
                        {
                           CItemNewInfo itemNewData = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(nextStageInfo.Reward[6]);
                           CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(nextStageInfo.Reward[6]);

                           if (itemNewData != null && resItemInfo != null)
                           {
                              nextRewardItemLabel.text = SingletonGO<StrMGR>.Instance.GetString(itemNewData.NameStrIdx) + " x" + nextStageInfo.Reward[8].ToString();
                              nextRewardItemTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);
                              nextRewardItemTexture.gameObject.SetActive(true);
                           }
                        }
                        break;
                  }
               }
            }

            // 추가 보상 영역
            if (i < winRewardItemInfoList.Count)
            {
               // Milestone slot i is filled only when at least i + 1 milestones exist; otherwise
               // its button is hidden in the else branch.
               string rewardName = string.Empty;
               m_ChallengeItemReward[i].gameObject.SetActive(true);
               Vector3 winCountBtnPos = m_ChallengeItemBtn[i].transform.localPosition;
               // Moves the button vertically to WinCount * step, keeping its x and z; with
               // MaxWinCount 5 and a milestone at 3 wins it goes to y = 297.
               m_ChallengeItemBtn[i].transform.localPosition = new Vector3(winCountBtnPos.x, winRewardItemInfoList[i].WinCount * GaugeDistance, winCountBtnPos.z);

               // Types 101, 201 and 301 are looked up in the adventure item tables, and every
               // other type uses the regular item and resource tables. Both label the slot with
               // the name, " X" and the count.
               switch (winRewardItemInfoList[i].WindRewardItemType)
               {
                  case 101:
                  case 201:
                  case 301:
                     int resIdx = winRewardItemInfoList[i].WinRewardItemIdx;
                     CResAdventureItemInfo resAdvItemInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(resIdx);
                     CAdventureItemInfo advItemInfo = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(resIdx, true);
                     m_ChallengeItemReward[i].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdvItemInfo.IconSpriteName);
                     rewardName = SingletonGO<StrMGR>.Instance.GetString(resAdvItemInfo.NameStrIdx) + " X" + winRewardItemInfoList[i].WinRewardItemCount;
                     break;

                  default:
                     CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(winRewardItemInfoList[i].WinRewardItemIdx);
                     CResItemInfo resInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(winRewardItemInfoList[i].WinRewardItemIdx);
                     m_ChallengeItemReward[i].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resInfo);
                     rewardName = SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx) + " X" + winRewardItemInfoList[i].WinRewardItemCount.ToString();
                     break;
               }
               m_NextAddRewardText[i].text = rewardName;
               m_NextAddRewardCountText[i].text = winRewardItemInfoList[i].WinCount.ToString();
               // The tooltip reuses the icon just set on the button and starts hidden until
               // OnPressOnTip shows it.
               m_NextAddRewardTexture[i].mainTexture = m_ChallengeItemReward[i].mainTexture;
               m_AddRewardGameObjectList[i].SetActive(false);
            }
            else
            {
               m_ChallengeItemBtn[i].gameObject.SetActive(false);
            }
         }

         // With no milestone rewards every milestone button is hidden; both branches then start
         // the gauge fill animation.
         if (winRewardItemInfoList.Count <= 0)
         {
            for (int i = 0; i < m_ChallengeItemBtn.Count; i++)
            {
               m_ChallengeItemBtn[i].gameObject.SetActive(false);
            }
            StartCoroutine(coCurWin());
         }
         else
         {
            // Walks milestones in ascending order and stops at the first one the current win count
            // has not reached, since every later one is higher.
            for (int i = 0; i < winRewardItemInfoList.Count; i++)
            {
               // 획득 할 수 있는 보상인 경우
               if (winRewardItemInfoList[i].WinCount <= m_recInfo.CurWinCount)
               {
                  // A milestone listed in RewardWinCount was already claimed, so it gets the check
                  // mark and its icon is hidden.
                  for (int j = 0; j < m_recInfo.RewardWinCount.Count; j++)
                  {
                     if (winRewardItemInfoList[i].WinCount == m_recInfo.RewardWinCount[j])
                     {
                        // 이미 획득 한 경우
                        m_ChallengeItemGetPossible[i].gameObject.SetActive(true);
                        m_ChallengeItemCheck[i].gameObject.SetActive(true);
                        m_ChallengeItemReward[i].gameObject.SetActive(false);
                     }
                  }

                  // 아직 획득 전인 경우
                  if (m_ChallengeItemReward[i].gameObject.activeSelf)
                  {
                     // An icon that is still active means the milestone is reached but unclaimed.
                     // Its button gets a click handler that calls OnClickGetAddReward with the
                     // milestone's WinCount as the int parameter.
                     m_ChallengeItemGetPossible[i].gameObject.SetActive(true);
                     EventDelegate.Parameter challengeWinCount = new EventDelegate.Parameter();
                     challengeWinCount.value = winRewardItemInfoList[i].WinCount;
                     challengeWinCount.expectedType = typeof(int);

                     // EventDelegate finds the method by name on this object, so renaming
                     // OnClickGetAddReward breaks the binding without a compile error.
                     EventDelegate eventChallengeItemRewardBtn = new EventDelegate(this, "OnClickGetAddReward");
                     eventChallengeItemRewardBtn.parameters[0] = challengeWinCount;
                     m_ChallengeItemBtn[i].onClick.Add(eventChallengeItemRewardBtn);
                  }
               }
               else
               {
                  break;
               }
            }

            StartCoroutine(coCurWin());
         }

         // 게임에서 왔으면 승패 결과에 따른 처리
         if (m_ResultInfo.IsEnterFromGame == true)
         {
            // Camera and stage transforms are taken from the scene only in this branch; the
            // coroutines started below move the camera between them.
            m_CameraTransform = LobbySceneController.Instance.m_CameraTransform;
            m_StageTransform = LobbySceneController.Instance.m_StageTransform;

            // The flag is cleared at once, so a later Init with no game in between plays the
            // normal intro.
            m_ResultInfo.IsEnterFromGame = false;

            if (m_ResultInfo.IsWin == true)
            {
               // On a win, UI events stay blocked until coMoveNextStage or OnMaxWin finishes. The
               // camera starts at the stage just completed: for CurWinCount 3 that is stage index
               // 2, and at 0 wins it stays at index 0.
               UICamera.ignoreAllEvents = true;
               AllowBackKey = false;
               if (m_recInfo.CurWinCount > 0)
               {
                  m_CameraTransform.position = m_StageTransform[m_recInfo.CurWinCount - 1].position;
               }
               else
               {
                  m_CameraTransform.position = m_StageTransform[m_recInfo.CurWinCount].position;
               }
            

               // Below the maximum the camera travels to the next stage; at the maximum only the
               // panel and loss markers are shown.
               if (m_recInfo.CurWinCount < m_recInfo.MaxWinCount)
               {
                  StartCoroutine(coMoveNextStage());
               }
               else
               {
                  //맥스 승리
                  StartCoroutine(OnMaxWin());
               }
            }
            else
            {
               // On a loss the camera is placed at the current stage and the loss markers and
               // panel appear at once, with no animation.
               m_CameraTransform.position = m_StageTransform[m_recInfo.CurWinCount].position;

               if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Hero)
               {
                  for (int i = 0; i < m_LoseList.Count; i++)
                  {
                     if (i < m_recInfo.CurLoseCount)
                     {
                        m_LoseList[i].gameObject.SetActive(true);
                     }
                  }
                  m_HeroObj.SetActive(true);
               }
               else if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Collabo)
               {
                  for (int i = 0; i < m_CollaboLoseList.Count; i++)
                  {
                     if (i < m_recInfo.CurLoseCount)
                     {
                        m_CollaboLoseList[i].gameObject.SetActive(true);
                     }
                  }
                  m_CollaboObj.SetActive(true);
               }
               else
               {
                  for (int i = 0; i < m_AlwaysLoseList.Count; i++)
                  {
                     if (i < m_recInfo.CurLoseCount)
                     {
                        m_AlwaysLoseList[i].gameObject.SetActive(true);
                     }
                  }
                  m_AlwaysObj.SetActive(true);
               }
            }

            // The back key is allowed again right after the coroutines start; UI events blocked in
            // the win branch stay off until the coroutine clears them.
            AllowBackKey = true;
         }
         else
         {
            // A fresh visit blocks input until coChallenge finishes its intro.
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            StartCoroutine(coChallenge());
         }

         UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterChallengeWaitingRoom(m_recInfo.ChallengeType);
      }

      /// <summary>
      /// Ascending comparer on WinCount; ties return 0, and List.Sort does not keep the original
      /// order of tied rows.
      /// </summary>
      private int SortAddReward(CChallengeStageInfo RewardItemA, CChallengeStageInfo RewardItemB)
      {
         int TechIdxA = RewardItemA.WinCount;
         int TechIdxB = RewardItemB.WinCount;

         if (TechIdxA < TechIdxB)
         {
            return -1;
         }
         else if (TechIdxA > TechIdxB)
         {
            return 1;
         }
         return 0;
      }

      /// <summary>
      /// WinIdx is a milestone WinCount, or -1 to claim every reached milestone. The matching list
      /// index is stored in WinCountIdx for the response handler; if nothing matches it keeps its
      /// earlier value, and with duplicate WinCounts the last match wins.
      /// </summary>
      public void OnClickGetAddReward(int WinIdx)
      {
         {
            if (WinIdx == -1)
            {
               WinCountIdx = -1;
            }
            else
            {
               for (int i = 0; i < winRewardItemInfoList.Count; i++)
               {
                  if (winRewardItemInfoList[i].WinCount == WinIdx)
                  {
                     WinCountIdx = i;
                  }
               }
            }
         }
         UICamera.ignoreAllEvents = true;
         AllowBackKey = false;
         // Request kind B carries the milestone win count or -1; input stays blocked until
         // ResponseChallengeReWard runs.
         WebRequest.ChallengeReward(m_recInfo.UserChallengeIdx, "B", WinIdx, ResponseChallengeReWard);
      }

      /// <summary>
      /// On success it marks claimed milestones and opens the reward panel; on failure it only
      /// restores input.
      /// </summary>
      private void ResponseChallengeReWard(WebResponse.ResponseData response)
      {
         if (response.Success)
         {
            var responseData = WebResponseChallengeList.Set(response);
            List<Item> lisRewards = responseData.rewards;

            // Claim-all checks off every milestone reached by CurWinCount. Clearing the click
            // handlers also means ResponseChallengeStart finds no pending bonus on the next start.
            if (WinCountIdx == -1)
            {
               for (int i = 0; i < winRewardItemInfoList.Count; i++)
               {
                  if (winRewardItemInfoList[i].WinCount <= m_recInfo.CurWinCount)
                  {
                     m_ChallengeItemCheck[i].gameObject.SetActive(true);
                     m_ChallengeItemReward[i].gameObject.SetActive(false);
                     m_ChallengeItemBtn[i].onClick.Clear();
                  }
               }
            }
            else
            {
               m_ChallengeItemCheck[WinCountIdx].gameObject.SetActive(true);
               m_ChallengeItemReward[WinCountIdx].gameObject.SetActive(false);
               m_ChallengeItemBtn[WinCountIdx].onClick.Clear();
            }

            var result = (MainUI_Reward_Item)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
              Global.AssetBundlePathes.Ui_Prefab_Lobby,
              "panel(main_ui_reward_item)",
              GameCommon.m_UiCenter);

            var titleText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 399);
            result.InitChallengeReward(lisRewards, Type: 2, Title: titleText);
            // -10 marks that no single claim is pending.
            WinCountIdx = -10;
         }
         UICamera.ignoreAllEvents = false;
         AllowBackKey = true;
      }

      /// <summary>
      /// Claim-all for a finished challenge: sends request kind A with the current win count, and
      /// input stays blocked until ResponseChallengeReWardAll runs.
      /// </summary>
      public void OnClickGetItemAll()
      {
         UICamera.ignoreAllEvents = true;
         AllowBackKey = false;
         WebRequest.ChallengeReward(m_recInfo.UserChallengeIdx, "A", m_recInfo.CurWinCount, ResponseChallengeReWardAll);
      }

      private void ResponseChallengeReWardAll(WebResponse.ResponseData response)
      {
         if (response.Success)
         {
            var responseData = WebResponseChallengeList.Set(response);
            List<Item> lisRewards = responseData.rewards;
            // The reward panel receives this delegate through SetDel; running it goes through
            // BackButton to OnClickBack, which closes this screen or cancels a pending join.
            MainUI_Reward_Item.DelButton delButton = () =>
            {
               BackButton();
            };
            var challengeData = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(m_recInfo.ChallengeKindIdx);
            var result = (MainUI_Reward_Item)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
              Global.AssetBundlePathes.Ui_Prefab_Lobby,
              "panel(main_ui_reward_item)",
              GameCommon.m_UiCenter);

            var titleText = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 397), SingletonGO<StrMGR>.Instance.GetString(challengeData.ChallengeNameStr));
            result.SetDel(delButton);
            result.InitChallengeReward(lisRewards, Type: 2, Title: titleText);
         }
         UICamera.ignoreAllEvents = false;
         AllowBackKey = true;
      }

      /// <summary>
      /// Animates the progress bar from 0 to CurWinCount / MaxWinCount. With 3 of 5 wins the target
      /// is 0.6, and because Mathf.Lerp clamps its factor at 1, the bar reaches 0.6 after about one
      /// second of frame time at speed 1.
      /// </summary>
      private IEnumerator coCurWin()
      {
         int CurWin = m_recInfo.CurWinCount;
         int MaxWin = m_recInfo.MaxWinCount;

         //2초동안 교체를 마무리함.
         float loopTimeLimit = 2;
         float speed = 1;
         float timer = 0;
         float sliderCurrentValue = 0;
         // The float cast avoids integer division, which would give 0 for 3 / 5.
         float sliderChangeValue = CurWin / (float)MaxWin;
         while (true)
         {
            // The factor is the timer before this frame's increment, so the first step shows the
            // start value 0.
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
            timer += Time.deltaTime * speed;
            m_ProgressBar.value = value;

            // Exact float equality may never hold, so the 2-second cap also ends the loop; either
            // way the bar is then set exactly to the target.
            if (m_ProgressBar.value == sliderChangeValue || timer > loopTimeLimit)
            {
               m_ProgressBar.value = sliderChangeValue;
               break;
            }
            yield return new WaitForSeconds(0.01f);
         }
      }

      /// <summary>
      /// Intro for a fresh visit: lights the bridges of stages already won, plays the stage clip
      /// and waits for it, then shows the panel. Loss markers are revealed one every 0.25 seconds
      /// before input is re-enabled.
      /// </summary>
      private IEnumerator coChallenge()
      {
         Animation ani = LobbySceneController.Instance.m_ChallengeAni;
         // With no challenge animation in the scene, the bridge and clip steps are skipped and the
         // panel opens at once.
         if(ani)
         {
            // The bridge list needs at least CurWinCount entries.
            for (int i = 0; i < m_recInfo.CurWinCount; ++i)
            {
               m_FxBrdige[i].SetActive(true);
            }

            // Win counts 1 to 8 play challenge_stage(n + 1), 9 and 10 both play challenge_stage10,
            // and 0 or anything above 10 plays nothing.
            switch (m_recInfo.CurWinCount)
            {
               case 0:
                  break;
               case 1:
                  ani.Play("challenge_stage2");
                  break;
               case 2:
                  ani.Play("challenge_stage3");
                  break;
               case 3:
                  ani.Play("challenge_stage4");
                  break;
               case 4:
                  ani.Play("challenge_stage5");
                  break;
               case 5:
                  ani.Play("challenge_stage6");
                  break;
               case 6:
                  ani.Play("challenge_stage7");
                  break;
               case 7:
                  ani.Play("challenge_stage8");
                  break;
               case 8:
                  ani.Play("challenge_stage9");
                  break;
               case 9:
                  ani.Play("challenge_stage10");
                  break;
               case 10:
                  ani.Play("challenge_stage10");
                  break;
            }

            // Resumes only once the Animation no longer reports that it is playing.
            yield return new WaitWhile(() => ani.isPlaying);
         }

         // The panel appears only after the stage clip has finished.
         SetOpenObjType();
       
         if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Hero)
         {
            for (int i = 0; i < m_LoseList.Count; i++)
            {
               if (i < m_recInfo.CurLoseCount)
               {
                  m_LoseList[i].SetActive(true);
                  yield return new WaitForSeconds(0.25f);
               }
            }
         }
         else if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Collabo)
         {
            for (int i = 0; i < m_CollaboLoseList.Count; i++)
            {
               if (i < m_recInfo.CurLoseCount)
               {
                  m_CollaboLoseList[i].SetActive(true);
                  yield return new WaitForSeconds(0.25f);
               }
            }
         }
         else
         {
            for (int i = 0; i < m_AlwaysLoseList.Count; i++)
            {
               if (i < m_recInfo.CurLoseCount)
               {
                  m_AlwaysLoseList[i].SetActive(true);
                  yield return new WaitForSeconds(0.25f);
               }
            }
         }
         AllowBackKey = true;
         UICamera.ignoreAllEvents = false;
         yield return null;
      }

      /// <summary>
      /// After a win below the maximum: lights the bridge for the stage just won and moves the
      /// camera to the next stage. It then shows the panel, reveals loss markers every 0.5 seconds,
      /// turns the bridge off and restores input.
      /// </summary>
      private IEnumerator coMoveNextStage()
      {
         Vector3 startPos = m_CameraTransform.position;
         float t = 0;
         // The win count is clamped to the maximum; with no wins there is no previous stage, so
         // the coroutine ends without moving or showing anything.
         int CurWinCount = Mathf.Min(m_recInfo.CurWinCount, m_recInfo.MaxWinCount);
         if (CurWinCount <= 0)
            yield break;

         m_FxBrdige[CurWinCount - 1].SetActive(true);
         yield return new WaitForSeconds(0.25f);

         // m_StageTransform must hold more than CurWinCount entries.
         float dist = Vector3.Distance(m_CameraTransform.position, m_StageTransform[CurWinCount].position);
         // Speed is one sixtieth of the distance, so the trip takes about 60 frames whatever the
         // distance: at a distance of 120, t grows by 2 per frame and reaches 120 after 60 frames.
         float speed = dist / 60.0f;

         while (dist != 0)
         {
            // Each frame moves from the fixed start position by t, not from the current position.
            // Vector3.MoveTowards returns the target exactly once t covers the distance, so dist
            // becomes 0 and the loop ends.
            m_CameraTransform.position = Vector3.MoveTowards(startPos, m_StageTransform[CurWinCount].position, t);
            dist = Vector3.Distance(m_CameraTransform.position, m_StageTransform[CurWinCount].position);
            t += speed;
            yield return null;
         }
         SetOpenObjType();

         yield return new WaitForSeconds(0.5f);

         if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Hero)
         {
            for (int i = 0; i < m_LoseList.Count; i++)
            {
               if (i < m_recInfo.CurLoseCount)
               {
                  m_LoseList[i].SetActive(true);
                  yield return new WaitForSeconds(0.5f);
               }
            }
         }
         else if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Collabo)
         {
            for (int i = 0; i < m_CollaboLoseList.Count; i++)
            {
               if (i < m_recInfo.CurLoseCount)
               {
                  m_CollaboLoseList[i].SetActive(true);
                  yield return new WaitForSeconds(0.5f);
               }
            }
         }
         else
         {
            for (int i = 0; i < m_AlwaysLoseList.Count; i++)
            {
               if (i < m_recInfo.CurLoseCount)
               {
                  m_AlwaysLoseList[i].SetActive(true);
                  yield return new WaitForSeconds(0.5f);
               }
            }
         }
         yield return new WaitForSeconds(1f);
         // The bridge lit at the start is turned off again after a 1-second hold.
         m_FxBrdige[CurWinCount - 1].SetActive(false);
         UICamera.ignoreAllEvents = false;
         AllowBackKey = true;
      }

      /// <summary>
      /// Used when a win reaches the maximum: no camera travel, only the panel and the loss markers
      /// at 0.5-second steps, then input is restored.
      /// </summary>
      private IEnumerator OnMaxWin()
      {
         SetOpenObjType();
         yield return new WaitForSeconds(0.5f);

         // 탈락 카드 UI
         if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Hero)
         {
            for (int i = 0; i < m_LoseList.Count; i++)
            {
               if (i < m_recInfo.CurLoseCount)
               {
                  m_LoseList[i].SetActive(true);
                  yield return new WaitForSeconds(0.5f);
               }
            }
         }
         else if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Collabo)
         {
            for (int i = 0; i < m_CollaboLoseList.Count; i++)
            {
               if (i < m_recInfo.CurLoseCount)
               {
                  m_CollaboLoseList[i].SetActive(true);
                  yield return new WaitForSeconds(0.5f);
               }
            }
         }
         else
         {
            for (int i = 0; i < m_AlwaysLoseList.Count; i++)
            {
               if (i < m_recInfo.CurLoseCount)
               {
                  m_AlwaysLoseList[i].SetActive(true);
                  yield return new WaitForSeconds(0.5f);
               }
            }
         }
         UICamera.ignoreAllEvents = false;
         AllowBackKey = true;
      }

      /// <summary>
      /// While a game is running or a join is in progress, back only shows a notice popup whose
      /// button does nothing. After matchmaking has started it waits for the join and then cancels;
      /// otherwise it closes this screen.
      /// </summary>
      public void OnClickBack()
      {
         if (UnityHelper.MonoSingleton<GameClient>.Instance.IsEnterGame || UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin)
         {
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(
                SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626),
                SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 678),
                delegate ()
                {

                });
         }
         else
         {
            // IsEnterFromGame is set true when matchmaking starts, so here it means a match
            // request is pending and the join has not yet happened.
            if (m_ResultInfo.IsEnterFromGame == true)
            {
               UICamera.ignoreAllEvents = true;
               AllowBackKey = false;

               StartCoroutine(waitEnterJoinTrue());
            }
            else
            {
               SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
            }
         }
      }

      /// <summary>
      /// Checks each frame until LobbyClient reports the join, then cancels through OnClickCancel,
      /// which hands Disconnect to AppMGR as the cancel callback.
      /// </summary>
      private IEnumerator waitEnterJoinTrue()
      {
         yield return new WaitUntil(() => UnityHelper.MonoSingleton<LobbyClient>.Instance.IsEnterJoin == true);
         OnClickCancel();
         UICamera.ignoreAllEvents = false;
         AllowBackKey = true;
      }

      /// <summary>
      /// Sends the start request with the challenge indexes and current counts; input stays blocked
      /// until ResponseChallengeStart runs.
      /// </summary>
      public void OnClickChallengeStart()
      {
         UICamera.ignoreAllEvents = true;
         AllowBackKey = false;
         WebRequest.ChallengeStart(m_recInfo.ChallengeIdx, m_recInfo.UserChallengeIdx, m_recInfo.ChallengeType, m_recInfo.CurWinCount, m_recInfo.CurLoseCount, ResponseChallengeStart);
      }

      /// <summary>
      /// On success it copies the challenge into the account's CurrentChallengeInfo, then either
      /// claims pending milestone rewards or starts matchmaking. On failure it shows the server
      /// message as a toast.
      /// </summary>
      private void ResponseChallengeStart(WebResponse.ResponseData response)
      {
         if (response.Success)
         {
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType = m_recInfo.ChallengeType;
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeIndex = m_recInfo.ChallengeIdx;
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeKindIndex = m_recInfo.ChallengeKindIdx;
            CChallengeKindInfo challengeData = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(m_recInfo.ChallengeKindIdx);
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.BasicHeroIdx = challengeData.BasicHeroIdx;
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount = m_recInfo.CurWinCount;
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount = m_recInfo.CurLoseCount;
            // Entry cost is the item count of UseItem, or 0 when no item is used.
            if (m_recInfo.UseItem != null)
            {
               SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost = m_recInfo.UseItem.ItemCount;
            }
            else
            {
               SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost = 0;
            }
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ChallengeBegin();

            SingletonGO<UserAccount>.Instance.UserChallengeIndex = m_recInfo.UserChallengeIdx;
            SingletonGO<UserAccount>.Instance.ChallengeType = m_recInfo.ChallengeType;

            // A button with a click handler is an unclaimed milestone. In that case every reached
            // milestone is claimed through OnClickGetAddReward(-1) and matchmaking does not start;
            // a successful claim clears the handlers, so the next start press goes on to
            // matchmaking.
            bool isFirstBonus = false;
            for (int i = 0; i < m_ChallengeItemBtn.Count; i++)
            {
               if (m_ChallengeItemBtn[i].onClick.Count != 0)
               {
                  OnClickGetAddReward(-1);
                  isFirstBonus = true;
                  break;
               }
            }

            if (!isFirstBonus)
            {
               if (loadingObject != null)
                  loadingObject.SetActive(true);

               // Registers the failure handler and sets IsEnterFromGame, so that Init takes the
               // result branch instead of the intro on the return from the game.
               SingletonGO<AppMGR>.Instance.OnMatchingFailedCallback = OnMatchingFailedCallback;
               m_ResultInfo.IsEnterFromGame = true;
               m_ResultInfo.ThisGameIdx = m_recInfo.ChallengeIdx;

               List<int> heroIdx = new List<int>();

               UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("PVP_START", SoundInfoData.SoundType.FX);
               SingletonGO<AppMGR>.Instance.OnGameStart(GameController.GameMode.Challenge, null, heroIdx, true, 9, 2, m_recInfo.ChallengeIdx, challengekindidx: m_recInfo.ChallengeKindIdx);
               // Swaps start for cancel and hides the back button, the top menu and the reward
               // widgets of all three variants; SetUIChallenge reverses each of these.
               m_StartBtn.SetActive(false);
               m_CancelBtn.SetActive(true);
               m_CurReward.gameObject.SetActive(false);
               m_NextReward.gameObject.SetActive(false);
               m_AlwaysCurReward.gameObject.SetActive(false);
               m_AlwaysNextReward.gameObject.SetActive(false);
               m_CollaboCurReward.gameObject.SetActive(false);
               m_CollaboNextReward.gameObject.SetActive(false);
               m_AddRewardRoot.gameObject.SetActive(false);
               m_BackObj.gameObject.SetActive(false);
               SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(false);
            }
         }
         else
         {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage, 0, Global.ToastType.toast_default);
         }
         // Input is restored here whether or not the request succeeded.
         UICamera.ignoreAllEvents = false;
         AllowBackKey = true;
      }

      /// <summary>
      /// Clears the pending-match flag, shows a toast, cancels the connection and reports the
      /// failed attempt to analytics.
      /// </summary>
      private void OnMatchingFailedCallback()
      {
         m_ResultInfo.IsEnterFromGame = false;
         SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 676), 0, Global.ToastType.toast_default);
         OnClickCancel();
         UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterChallengeTryFailed();
      }

      /// <summary>
      /// Assigns Disconnect as AppMGR's cancel callback before calling OnClickConnectCancel.
      /// </summary>
      public void OnClickCancel()
      {
         SingletonGO<AppMGR>.Instance.OnCancelCallback = Disconnect;
         SingletonGO<AppMGR>.Instance.OnClickConnectCancel();
      }

      /// <summary>
      /// Runs on SocketMGR.OnEnterIngame while the screen is enabled, and removes the option to
      /// cancel once game entry has started.
      /// </summary>
      private void OnRightBefor_EnterInGame()
      {
         m_CancelBtn.SetActive(false);
      }

      public void Disconnect()
      {
         SetUIChallenge();
      }

      /// <summary>
      /// Restores the idle screen after matchmaking ends without a game: the loading indicator goes
      /// off and the reward widgets, back button and top menu return. IsEnterFromGame is cleared,
      /// and start replaces cancel.
      /// </summary>
      private void SetUIChallenge()
      {
         if (loadingObject != null)
            loadingObject.SetActive(false);

         m_CurReward.gameObject.SetActive(true);
         m_NextReward.gameObject.SetActive(true);
         m_AlwaysCurReward.gameObject.SetActive(true);
         m_AlwaysNextReward.gameObject.SetActive(true);
         m_CollaboCurReward.gameObject.SetActive(true);
         m_CollaboNextReward.gameObject.SetActive(true);
         m_AddRewardRoot.gameObject.SetActive(true);
         m_BackObj.gameObject.SetActive(true);
         SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true);

         // Clearing IsEnterFromGame makes a later back press close the screen instead of waiting
         // for a join.
         m_ResultInfo.IsEnterFromGame = false;
         m_CancelBtn.SetActive(false);
         m_StartBtn.SetActive(true);
      }

      /// <summary>
      /// Shows the milestone tooltip that matches the given object; objects not in the list are
      /// ignored. OnReleaseOffTip hides it the same way.
      /// </summary>
      public void OnPressOnTip(GameObject GObject)
      {
         for (int i = 0; i < m_AddRewardGameObjectList.Count; i++)
         {
            if (m_AddRewardGameObjectList[i] == GObject)
            {
               m_AddRewardGameObjectList[i].SetActive(true);
            }
         }
      }

      public void OnReleaseOffTip(GameObject GObject)
      {
         for (int i = 0; i < m_AddRewardGameObjectList.Count; i++)
         {
            if (m_AddRewardGameObjectList[i] == GObject)
            {
               m_AddRewardGameObjectList[i].SetActive(false);
            }
         }
      }

      /// <summary>
      /// Sends the back key through OnClickBack, so it follows the same in-game and pending-join
      /// rules as the on-screen button.
      /// </summary>
      protected override void BackButton()
      {
         OnClickBack();
      }

      /// <summary>
      /// Shows only the panel for the account's current challenge type: Hero, Collabo, or the
      /// default panel for any other type.
      /// </summary>
      private void SetOpenObjType()
      {
         if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Hero)
         {
            m_HeroObj.SetActive(true);
         }
         else if (SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType == ResultGame.ChallengeType.Collabo)
         {
            m_CollaboObj.SetActive(true);
         }
         else
         {
            m_AlwaysObj.SetActive(true);
         }
      }
   }
}
