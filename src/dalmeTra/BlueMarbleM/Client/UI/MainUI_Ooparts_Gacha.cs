/*
 * Runs the ooparts capsule-opening screen that follows a shop purchase or a mail receipt.
 * Initialize parses the server response into shop or mail data, queues each created ooparts index
 * and starts coGacha, which waits for the intro clip and then calls SetOpenReady; OnClickSkip
 * reaches that same ready state at once. Each press and release of the open button runs coOpen,
 * which reveals the slot at m_nOpenCnt and steps the open clip forward by one second. After the
 * last item, or right away through OnClickOpenAll, the data goes to the result panel and this view
 * is removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class MainUI_Ooparts_Gacha : ViewController
	{
		public UnityEngine.Animation m_GachaAni;

		public List<UIItemDisplayListInfo> m_OopartsList = new List<UIItemDisplayListInfo>();
		public List<GameObject> m_CapsulesList = new List<GameObject>();

		public UIButton m_OpenAllBtn;
		public UISprite m_OpenBtn;
		public UIButton m_SkipBtn;

		public UILabel m_OpenLabel;
		public UILabel m_OpenPressedLabel;
		public UILabel m_OpenAllLabel;

		private WebResponseShopBuy shopData;
		private WebResponseMailReceive mailData;

		private List<int> m_OopartIdxList = new List<int>( );

		private int m_nOpenCnt;

		public int m_Goods;

		public MainUI_Ooparts_Gacha( )
		{
		}

		public override void CreateContents( )
		{
			// Hides the lobby top menu and, when the 3D earth is not in use, the plain background;
			// both close paths turn the background back on.
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive( false );

			if( LobbySceneController.Instance.IsUseEarth3D( ) == false )
			{
				LobbySceneController.Instance.PlainBGSetActive( false );
			}
		}

		/// <summary>
		/// Does nothing unless the response succeeded. OpenType 0, 1 or 2 shows the matching
		/// capsule, and any other value shows none. Goods is only passed on in the shop path.
		/// </summary>
		public void Initialize( WebResponse.ResponseData response, int OpenType, bool mailReceive = false, int Goods = 0 )
		{
			m_Goods = Goods;

			shopData = null;
			mailData = null;
			// Hides every slot first, so only slots that coOpen reveals become visible.
			for( int i = 0; i < m_OopartsList.Count; i++ )
			{
				m_OopartsList[i].gameObject.SetActive( false );
			}

			if( response.Success == true )
			{
				switch( OpenType )
				{
					case 0:
					{
						m_CapsulesList[0].SetActive( true );
					}
					break;

					case 1:
					{
						m_CapsulesList[1].SetActive( true );
					}
					break;

					case 2:
					{
						m_CapsulesList[2].SetActive( true );
					}
					break;
				}

				if( false == mailReceive )
				{
					shopData = WebResponseShopBuy.Create( response );

					if( shopData.oparts.created != null && shopData.oparts.created.Count > 0 )
					{
						// Slot i shows the i-th created item, so m_OopartsList needs at least as
						// many entries as there are created items.
						for( int i = 0; i < shopData.oparts.created.Count; ++i )
						{
							int Idx = shopData.oparts.created[i].OpartIdx;
							m_OopartIdxList.Add( Idx );

							m_OopartsList[i].gameObject.SetActive( false );
						}
					}
				}
				else
				{
					mailData = WebResponseMailReceive.Create( response );

					for( int i = 0; i < mailData.oparts.created.Count; ++i )
					{
						int Idx = mailData.oparts.created[i].OpartIdx;
						m_OopartIdxList.Add( Idx );

						m_OopartsList[i].gameObject.SetActive( false );
					}
				}

				m_OpenAllBtn.gameObject.SetActive( false );
				// The "_s" sprite is the pressed look. OnReleaseOpen only opens an item while this
				// sprite is set, so the button stays inert until SetOpenReady swaps the sprite
				// back.
				m_OpenBtn.spriteName = "btn_ooparts_gacha_s";

				SetActiveLabel( false );
				m_SkipBtn.gameObject.SetActive( true );

				m_OpenLabel.text = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 268 );
				m_OpenAllLabel.text = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 253 );

				// Registers an animation event 1.4 seconds into ooparts_gacha_event that calls
				// FXGachaSoundOn by name, so that method must keep this exact public name.
				UnityHelper.MonoSingleton<SoundManager>.Instance.SetAniAddEventSound( m_GachaAni, "ooparts_gacha_event", 1.4f, "FXGachaSoundOn" );

				StartCoroutine( coGacha( ) );
			}
		}

		public void FXGachaSoundOn( )
		{
			UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound( "GACHAR_OOPARTS_01", SoundInfoData.SoundType.FX );
		}

		IEnumerator coGacha( )
		{
			UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound( "GACHAR_OOPARTS_02", SoundInfoData.SoundType.FX );

			// Polls every frame and resumes only once the intro clip has stopped playing.
			yield return new WaitWhile( ( ) =>
			{
				return m_GachaAni.IsPlaying( "ooparts_gacha_event" );
			} );

			SetOpenReady( );

			yield return null;
		}

		void SetOpenReady( )
		{
			// Setting the time, sampling and then disabling each clip freezes the intro on its
			// last frame and the open clip on its first. The open clip is then moved only by the
			// manual steps in coOpen.
			m_GachaAni["ooparts_gacha_event"].normalizedTime = 1f;
			m_GachaAni["ooparts_gacha_event"].enabled = true;
			m_GachaAni.Sample( );
			m_GachaAni["ooparts_gacha_event"].enabled = false;

			m_GachaAni.Play( "ooparts_gacha_open" );
			m_GachaAni["ooparts_gacha_open"].time = 0;
			m_GachaAni["ooparts_gacha_open"].enabled = true;
			m_GachaAni.Sample( );
			m_GachaAni["ooparts_gacha_open"].enabled = false;

			m_OpenBtn.spriteName = "btn_ooparts_gacha";
			SetActiveLabel( true );

			m_OpenAllBtn.gameObject.SetActive( true );
			m_SkipBtn.gameObject.SetActive( false );
		}

		public void OnClickSkip( )
		{
			this.StopCoroutine( "coGacha" );

			SetOpenReady( );
			// Leaves the intro state enabled at its end after SetOpenReady has disabled it.
			m_GachaAni["ooparts_gacha_event"].normalizedTime = 1f;
			m_GachaAni["ooparts_gacha_event"].enabled = true;
		}

		public void OnPressedOpen( )
		{
			// Shows the pressed label while the button is held down.
			m_OpenBtn.spriteName = "btn_ooparts_gacha_s";
			SetActiveLabel( false );
		}
		public void OnReleaseOpen( )
		{
			// Proceeds only if OnPressedOpen ran first. It then blocks all UI input and the back
			// key until coOpen finishes the current reveal.
			if( m_OpenBtn.spriteName == "btn_ooparts_gacha_s" )
			{
				m_OpenBtn.spriteName = "btn_ooparts_gacha";
				SetActiveLabel( true );
				
				UICamera.ignoreAllEvents = true;
				base.AllowBackKey = false;

				StartCoroutine( "coOpen" );
			}
		}

		public void OnClickOpenAll( )
		{
			UICamera.ignoreAllEvents = true;

			// Skips any reveals still pending. Shop data takes priority over mail data, and if
			// neither is set the panel is created without being initialised.
			MainUI_Gacha_Result rewardItem = (MainUI_Gacha_Result)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_gacha)" );

			if( shopData != null )
			{
				rewardItem.InitShop( shopData, SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 94 ), m_Goods );
			}
			else if( mailData != null )
			{
				rewardItem.InitMail( mailData, SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 94 ) );
			}

			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController( this, true );

			if( LobbySceneController.Instance.IsUseEarth3D( ) == false )
			{
				LobbySceneController.Instance.PlainBGSetActive( true );
			}
		}

		IEnumerator coOpen( )
		{
			// Reveals the next unopened slot, because m_nOpenCnt counts how many items are already
			// shown.
			SetItem( m_nOpenCnt );
			m_OopartsList[m_nOpenCnt].gameObject.SetActive( true );

			m_GachaAni["ooparts_gacha_open"].enabled = true;

			UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound( "GACHAR_OOPARTS_03", SoundInfoData.SoundType.FX );

			string effName = "fx_oopart_open";
			// Parents the burst effect to the revealed slot and destroys it after three seconds.
			GameObject openEff = AssetBundleManagerExtensions.LoadAndInstantiate( Utility.CombinePath( "effect", effName ), effName, m_OopartsList[m_nOpenCnt].transform, true );
			Destroy( openEff, 3f );

			yield return new WaitForSeconds( 1f );

			m_nOpenCnt++;

			// The open clip's time in seconds equals the number of items opened. For example,
			// after the second reveal m_nOpenCnt is 2, so the clip is posed at 2 s and frozen
			// there by sampling with the state briefly enabled.
			m_GachaAni["ooparts_gacha_open"].time = m_nOpenCnt;
			m_GachaAni["ooparts_gacha_open"].enabled = true;
			m_GachaAni.Sample( );
			m_GachaAni["ooparts_gacha_open"].enabled = false;

			// Input returns only after the one-second wait, which keeps reveals at least a second
			// apart.
			UICamera.ignoreAllEvents = false;
			base.AllowBackKey = true;

			// Once every queued index has been shown, input is blocked again for one more second
			// before the same handoff as OnClickOpenAll. The yield return null inside this block
			// does not end the coroutine, so the button reset below still runs.
			if( m_nOpenCnt >= m_OopartIdxList.Count )
			{
				UICamera.ignoreAllEvents = true;

				yield return new WaitForSeconds( 1f );

				MainUI_Gacha_Result rewardItem = (MainUI_Gacha_Result)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_gacha)" );

				UICamera.ignoreAllEvents = false;
				base.AllowBackKey = true;

				if( shopData != null )
				{
					rewardItem.InitShop( shopData, SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 94 ), m_Goods );
				}
				else if( mailData != null )
				{
					rewardItem.InitMail( mailData, SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 94 ) );
				}

				
				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController( this, true );

				if( LobbySceneController.Instance.IsUseEarth3D( ) == false )
				{
					LobbySceneController.Instance.PlainBGSetActive( true );
				}

				yield return null;
			}

			m_OpenBtn.spriteName = "btn_ooparts_gacha";
			SetActiveLabel( true );

			yield return null;
		}

		/// <summary>
		/// Fills slot seq with the icon, name, grade sprite and grade background for its queued
		/// index. It expects SpriteList to hold at least two entries, and LabelList and TextureList
		/// at least one each.
		/// </summary>
		void SetItem( int seq )
		{
			if( m_OopartsList[seq] != null )
			{
				UISprite bgSprite = m_OopartsList[seq].SpriteList[0];
				UISprite icSprite = m_OopartsList[seq].SpriteList[1];
				UILabel nameLabel = m_OopartsList[seq].LabelList[0];
				UITexture icon = m_OopartsList[seq].TextureList[0];

				icon.mainTexture = ComUtils.GetItemIcon( "oparts", m_OopartIdxList[seq] );
				nameLabel.text = ComUtils.GetItemName( "oparts", m_OopartIdxList[seq] );
				icSprite.spriteName = ComUtils.GetItemGrade( "oparts", m_OopartIdxList[seq] );
				bgSprite.spriteName = ComUtils.GetItemGradeBG( "oparts", m_OopartIdxList[seq] );

				CCharOopartsInfo tempInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx( m_OopartIdxList[seq], true );
				if( tempInfo != null )
				{
					// Only grades 3, 4 and 5 get an edge effect. That effect is parented to the
					// slot at m_nOpenCnt, which matches seq when SetItem is called from coOpen.
					switch( tempInfo.grade )
					{
						case 3:
							{
								string edgeBGName1 = "fx_oopart_icon_bg1";
								AssetBundleManagerExtensions.LoadAndInstantiate( Utility.CombinePath( "effect", edgeBGName1 ), edgeBGName1, m_OopartsList[m_nOpenCnt].transform, true );

								break;
							}
						case 4:
							{
								string edgeBGName2 = "fx_oopart_icon_bg2";
								AssetBundleManagerExtensions.LoadAndInstantiate( Utility.CombinePath( "effect", edgeBGName2 ), edgeBGName2, m_OopartsList[m_nOpenCnt].transform, true );

								break;
							}
						case 5:
							{
								string edgeBGName3 = "fx_oopart_icon_bg3";
								AssetBundleManagerExtensions.LoadAndInstantiate( Utility.CombinePath( "effect", edgeBGName3 ), edgeBGName3, m_OopartsList[m_nOpenCnt].transform, true );

								break;
							}
						default:
							break;
					}

					// Grades 4 and above also trigger a vibration.
					if( tempInfo.grade >= 4 )
					{
						Config.GetVibrate( );
					}
				}
			}
		}

		/// <summary>
		/// Shows exactly one of the normal and pressed labels at a time.
		/// </summary>
		void SetActiveLabel(bool IsActive)
		{
			m_OpenLabel.gameObject.SetActive(IsActive);
			m_OpenPressedLabel.gameObject.SetActive(!IsActive);
		}
	}
}
