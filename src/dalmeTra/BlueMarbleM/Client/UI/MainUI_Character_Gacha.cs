/*
 * Turns a shop purchase response into a character-draw sequence and then hands off to the draw
 * result panel. Initialize loads the MainUI_Gacha_Open panel and binds its buttons to this
 * component's methods by name. It also spawns a model at a position slot for each created
 * character and starts the cutscene coroutine. When the cutscene ends or is skipped, SetOpenReady
 * shows the open button. Each press runs coOpen, which reveals the next slot and advances both
 * this component's count and the panel's count. After the last reveal, or when Open All is
 * pressed, the panel is removed, this object is destroyed, and MainUI_Gacha_Result is initialised
 * with the stored response.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client.UI;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class MainUI_Character_Gacha : MonoBehaviour 
	{
	    /// <summary>
	    /// The i-th created character is spawned under the i-th entry. This list therefore needs at
	    /// least as many entries as the response can create characters.
	    /// </summary>
	    public List<Transform> m_CharPosList = new List<Transform>();					            // 캐릭터가 나타나는곳
        /// <summary>
        /// Initialize activates only the capsule list chosen by OpenType: 0 for normal, 1 for
        /// noble, 2 for royal. Any other value activates none.
        /// </summary>
        public List<GameObject> NormalCapsule = new List<GameObject>();
        public List<GameObject> NobleCapsule = new List<GameObject>();
        public List<GameObject> RoyalCapsule = new List<GameObject>();
        public Animation m_GachaAni;
        public Transform m_trOpenEff;

        /// <summary>
        /// Passed unchanged to MainUI_Gacha_Result.InitShop.
        /// </summary>
        public int m_Goods;

        /// <summary>
        /// Set only when the response succeeded, and null otherwise. It is what both exit paths
        /// hand to the result panel.
        /// </summary>
        private WebResponseShopBuy data;
        /// <summary>
        /// Card indices of the spawned characters, in spawn order. The same list object is given to
        /// the panel, so the panel reads the same entries.
        /// </summary>
        private List<int> m_CharIdxList = new List<int>();
        /// <summary>
        /// Number of slots revealed so far, and also the index of the next slot in m_CharPosList.
        /// </summary>
        private int m_nOpenCnt;
        private MainUI_Gacha_Open m_GachaOpen;                                                          // 열기버튼

        public void Initialize(WebResponse.ResponseData response, int OpenType, int Goods = 0)
        {
            // The plain background is hidden during the draw unless the 3D Earth is in use. Both
            // exit paths turn it back on.
            if (!LobbySceneController.Instance.IsUseEarth3D())
            {
                LobbySceneController.Instance.PlainBGSetActive(false);
            }

            m_Goods = Goods;
            m_GachaOpen = (MainUI_Gacha_Open)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(gacha_open)");
            // If the panel prefab fails to load, this object is destroyed and no button, model or
            // coroutine is set up.
            if (m_GachaOpen == null)
            {
                GameObject.Destroy(this.gameObject);
                return;
            }

            switch (OpenType)
            {
                case 0:
                    for (int i = 0; i < NormalCapsule.Count; ++i)
                    {
                        NormalCapsule[i].SetActive(true);
                    }
                    
                    break;
                case 1:
                    for (int i = 0; i < NobleCapsule.Count; ++i)
                    {
                        NobleCapsule[i].SetActive(true);
                    }
                    break;
                case 2:
                    for (int i = 0; i < RoyalCapsule.Count; ++i)
                    {
                        RoyalCapsule[i].SetActive(true);
                    }
                    break;
            }

            // NGUI EventDelegate binds by method name, so renaming OnclickOpen, OnClickSkip or
            // OnClickOpenAll silently breaks these bindings.
            EventDelegate evnetDelegate = new EventDelegate();
            evnetDelegate.Set(this, "OnclickOpen");
            m_GachaOpen.m_btn.onClick.Add(evnetDelegate);
            // The open button stays hidden until SetOpenReady runs after the cutscene.
            m_GachaOpen.m_btn.gameObject.SetActive(false);

            EventDelegate evnetDelegateSkip = new EventDelegate();
            evnetDelegateSkip.Set(this, "OnClickSkip");
            m_GachaOpen.m_skip.onClick.Add(evnetDelegateSkip);
            // Skip is offered only when the purchase succeeded, because a failed response never
            // starts the cutscene coroutine.
            m_GachaOpen.m_skip.gameObject.SetActive(response.Success == true);

            EventDelegate eventDelegateOpenAll = new EventDelegate();
            eventDelegateOpenAll.Set(this, "OnClickOpenAll");
            
            // Passes the Open All button's own transform as the single argument to the panel's
            // ButtonTweenScale.
            var eventParam = new EventDelegate.Parameter();
            eventParam.obj = m_GachaOpen.m_OpenAll.gameObject.transform;
            eventParam.expectedType = typeof(Transform);

            EventDelegate scaleDelegate = new EventDelegate(m_GachaOpen, "ButtonTweenScale");
            scaleDelegate.parameters[0] = eventParam;

            // Both delegates are on the same button, and they are added so that OnClickOpenAll
            // comes before the scale tween.
            m_GachaOpen.m_OpenAll.onClick.Add(eventDelegateOpenAll);
            m_GachaOpen.m_OpenAll.onClick.Add(scaleDelegate);

            m_GachaOpen.m_OpenAll.gameObject.SetActive(false);

            if (response.Success == true)
            {
                data = WebResponseShopBuy.Create(response);

                // Models are spawned only when the created list is non-null and non-empty.
                // Otherwise the reveal list stays empty.
                if (data.chars.created != null
                    && data.chars.created.Count > 0)
                {
                    for (int i = 0; i < data.chars.created.Count; ++i)
                    {
                        int nIdx = data.chars.created[i].CharIdx;
                        CResCharCardInfo ccardInfo = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(nIdx);
                        if (ccardInfo != null)
                        {
                            string assetName = ccardInfo.Model;

                            // The model is parented under slot i. The slot is then deactivated so
                            // the model stays hidden until coOpen reaches that slot.
                            GameObject obj = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", assetName), assetName, m_CharPosList[i]);

                            m_CharIdxList.Add(nIdx);
                            m_CharPosList[i].gameObject.SetActive(false);


                            CCharCardInfo localChars = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(nIdx);
                            //1성 = 일반 , 2성 = 일반 , 3성 = 레어 , 4성 = 에픽 , 5성 = 유니크 , 6성 = 전설 , 7성 = unknown
                            switch (localChars.Grade)
                            {
                                case 1://일반
                                case 2://일반
                                    {
                                      
                                    }
                                    break;
                                case 3://레어
                                    {
                                        string assetName1 = "fx_gacha_character_shine1";
                                        UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("effect", assetName1), assetName1, obj.transform);
                                    }
                                    break;
                                case 4://에픽
                                    {
                                        string assetName1 = "fx_gacha_character_shine2";
                                        UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("effect", assetName1), assetName1, obj.transform);
                                    }
                                    break;
                                case 5://유니크
                                    {
                                        string assetName1 = "fx_gacha_character_shine3";
                                        UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("effect", assetName1), assetName1, obj.transform);
                                    }
                                    break;
                                case 6://전설
                                case 7://전설
                                    {
                                        
                                    }
                                    break;
                            }
                        }
                    }
                }

                // Registers FXGachaSoundOn with the sound manager against the cutscene clip at 2.6
                // seconds.
                UnityHelper.MonoSingleton<SoundManager>.Instance.SetAniAddEventSound(m_GachaAni, "character_gacha_cutscene", 2.6f, "FXGachaSoundOn");

                m_GachaOpen.SetChar(m_CharIdxList);
                // The coroutine is started here only on success. A failed response leaves data
                // null and starts nothing.
                StartCoroutine(coGacha());
            }
            else
            {
                data = null;
            }
        }

        //FXGachaSoundOn
        public void FXGachaSoundOn()
        {
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("GACHAR_CHAR_02", SoundInfoData.SoundType.FX);
        }

        IEnumerator coGacha()
        {
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("GACHAR_CHAR_01", SoundInfoData.SoundType.FX);

            // Polls every frame until the cutscene clip stops playing, then moves to the
            // open-ready state.
            yield return new WaitWhile(() =>
            {
                return m_GachaAni.IsPlaying("character_gacha_cutscene");
            });

            SetOpenReady();
            yield return null;
        }

        private void SetOpenReady()
        {
            // Setting normalizedTime to 1, enabling, sampling and disabling the clip poses
            // everything at the cutscene's last frame without playing it. This lets skip and
            // natural end produce the same pose.
            m_GachaAni["character_gacha_cutscene"].normalizedTime = 1.0f;	        //마지막애니메이션뽑기
            m_GachaAni["character_gacha_cutscene"].enabled = true;
            m_GachaAni.Sample();
            m_GachaAni["character_gacha_cutscene"].enabled = false;

            // From here only the open button is usable. Skip and Open All stay hidden until the
            // first reveal starts.
            m_GachaOpen.m_btn.gameObject.SetActive(true);
            m_GachaOpen.m_OpenAll.gameObject.SetActive(false);
            m_GachaOpen.m_skip.gameObject.SetActive(false);
        }

        public void OnClickSkip()
        {
            StopCoroutine("coGacha");
            SetOpenReady();
        }

        public void OnclickOpen()
        {
            // The open button is hidden while coOpen runs so reveals cannot overlap. The coroutine
            // shows it again when it finishes.
            m_GachaOpen.m_btn.gameObject.SetActive(false);
            m_GachaOpen.m_OpenAll.gameObject.SetActive(true);

            StartCoroutine("coOpen");
        }

        public void OnClickOpenAll()
        {
            // Blocks all NGUI input from this point on. Nothing in this component turns it back
            // off.
            UICamera.ignoreAllEvents = true;
            LobbySceneController lobby = (LobbySceneController)SingletonGO<ViewControllerMGR>.Instance.GetBackRootViewController();
            if (lobby != null && SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_ChallengeStart)))
                lobby.m_ChallengeBG.SetActive(true);

			// Destroy takes effect at the end of the frame, so the remaining steps still run and
			// open the result panel.
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(m_GachaOpen);
            GameObject.Destroy(this.gameObject);
            LobbySceneController.Instance.m_LobbyUITopMenu.gameObject.SetActive(false);
            MainUI_Gacha_Result rewardItem = (MainUI_Gacha_Result)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_gacha)");
            rewardItem.InitShop(data, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 93), m_Goods);

            if (!LobbySceneController.Instance.IsUseEarth3D())
            {
                LobbySceneController.Instance.PlainBGSetActive(true);
            }
        }

		IEnumerator coOpen()
		{
            m_CharPosList[m_nOpenCnt].gameObject.SetActive(true);
            m_GachaAni["character_gacha_ani1"].enabled = true;

            // On the first reveal the opening animation plays for 2 seconds before the effect and
            // panel reveal. Later reveals show the card at once and then wait 1 second.
            if (m_nOpenCnt == 0)
            {
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("GACHAR_CHAR_03", SoundInfoData.SoundType.FX);

                m_GachaAni.Play("character_gacha_ani1");
                yield return new WaitForSeconds(2.0f);

                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("GACHAR_CHAR_04", SoundInfoData.SoundType.FX);

                string assetName = "fx_gacha_character_open";
                UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("effect", assetName), assetName, m_trOpenEff);

                m_GachaOpen.OpenChar();
            }
            else
            {
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("GACHAR_CHAR_04", SoundInfoData.SoundType.FX);

                m_GachaOpen.OpenChar();

                string assetName = "fx_gacha_character_open";
                UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("effect", assetName), assetName, m_trOpenEff);

                yield return new WaitForSeconds(1.0f);
            }

			++m_nOpenCnt;
			// Poses the reveal clip at count plus 2 seconds. For example, after the first reveal
			// it samples at 3.0 s, and after the second at 4.0 s.
			m_GachaAni["character_gacha_ani1"].time = m_nOpenCnt + 2.0f;
			m_GachaAni["character_gacha_ani1"].enabled = true;
			m_GachaAni.Sample();
			m_GachaAni["character_gacha_ani1"].enabled = false;
			
			// Reached after the last index in m_CharIdxList has been revealed.
			if(m_nOpenCnt >= m_CharIdxList.Count)
			{
				// Input is blocked for the 1-second pause and the hand-off to the result panel.
				UICamera.ignoreAllEvents = true;
                yield return new WaitForSeconds(1.0f);

                LobbySceneController lobby = (LobbySceneController)SingletonGO<ViewControllerMGR>.Instance.GetBackRootViewController();
                // ChallengeBG is restored when a LobbyUI_ChallengeStart view is open. Otherwise
                // the plain background is restored unless the 3D Earth is in use.
                if (lobby != null)
                {
                    if (SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_ChallengeStart)))
                        lobby.m_ChallengeBG.SetActive(true);
                    else if (!LobbySceneController.Instance.IsUseEarth3D())
                    {
                        LobbySceneController.Instance.PlainBGSetActive(true);
                    }
                }

				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(m_GachaOpen);
				MainUI_Gacha_Result rewardItem = (MainUI_Gacha_Result)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_gacha)");
				rewardItem.InitShop(data, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 93), m_Goods);
				// After this yield the object is destroyed, so the coroutine stops before
				// re-showing the open button.
				GameObject.Destroy(gameObject);

                yield return null;
			}
			
			// Re-enables the open button so the next press reveals the following slot.
			m_GachaOpen.m_btn.gameObject.SetActive(true);
            yield return null;
		}
	}
}
