/*
 * Plays the game's audio: a BgmManager handles background music, while two child AudioSources
 * created in OnAwake play voice and effect one-shots. Sound entries are looked up in the
 * SoundInfoData table that Reload fills. Each entry's asset bundle directory is chosen from its
 * sound type, the service target and the current language, and its clip is loaded from that
 * directory joined with the entry's file name. Initialize (or Reload) must run before any voice or
 * effect playback, because PlayOneShot reads the no-overlap list and the playing dictionary that
 * Reload creates. Start picks the title music clip and registers it with the BgmManager, and
 * PlayTitleBGM calls Start itself if that has not happened yet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;
using dalmeTra.BlueMarbleM.Client.Sound;

namespace dalmeTra.BlueMarbleM.Client
{
	/// <summary>
	/// 사운드 재생과 관련된 클래스. 
	/// BGM은 BgmManager가 처리하고 Effect는 이 클래스가 처리한다. 
	/// BgmManager, Effect를 AudioSource형태로 만든 후 클립과 볼륨값을 넘겨서 처리한다. 
	/// </summary>
	[UnityHelper.Persistent(true)]
	public sealed class SoundManager : UnityHelper.MonoSingleton<SoundManager>
	{
		/// <summary>
		/// titleBgmClip is chosen only for the Global or Korea service (or an unlisted one) with
		/// Korean as the current language; titleBgmClipAlternative is used for every other case,
		/// including all of Thailand.
		/// </summary>
		[UnityEngine.Space]
		[UnityEngine.SerializeField] UnityEngine.AudioClip titleBgmClip;
		[UnityEngine.SerializeField] UnityEngine.AudioClip titleBgmClipAlternative;
		

		/// <summary>
		/// Both sources are children created in OnAwake with playOnAwake off, and they are only
		/// driven through PlayOneShot, so several clips can sound on the same source at once.
		/// </summary>
		UnityEngine.AudioSource voiceAudioSource;
		UnityEngine.AudioSource fxAudioSource;

		Sound.BgmManager bgmManager;
		
		/// <summary>
		/// Ids in the no-overlap list may not start again while an earlier instance is still
		/// playing; the dictionary holds each such playing id with its clip length until
		/// DelayRemove drops it.
		/// </summary>
		private System.Collections.Generic.List<string> m_DontOverlapSoundList;
		private System.Collections.Generic.Dictionary<string, float> m_PlaySoundDic;

		public bool Initialized { get; private set; }

		public Sound.BgmManager BgmManager
		{
			get { return bgmManager; }
		}

		/// <summary>
		/// Returns whatever clip source the BgmManager is currently using, which after a Change is
		/// not necessarily the title music.
		/// </summary>
		public UnityEngine.AudioSource TitleBgm
		{
			get { return bgmManager != null ? bgmManager.PlayingAudio : null; }
		}

		/// <summary>
		/// Each null check keeps a repeated OnAwake from creating a second BgmManager or extra
		/// child sources.
		/// </summary>
		protected override void OnAwake()
		{
			if (bgmManager == null)
			{
				bgmManager = new Sound.BgmManager(this);
			}

			if (voiceAudioSource == null)
			{
				voiceAudioSource = CreateAudioSource("Voice AudioSource");
			}

			if (fxAudioSource == null)
			{
				fxAudioSource = CreateAudioSource("Fx AudioSource");
			}
		}

		/// <summary>
		/// Set by SetupBGM from Start and cleared by ResetAudio; a null value is what makes
		/// PlayTitleBGM run Start itself.
		/// </summary>
		private UnityEngine.AudioClip CurTitleBgmClip;
		

		public void PlayTitleBGM(float volume)
		{
			UnityEngine.Debug.Log(string.Format("SoundManager.PlayTitleBGM() : Play BGM - [volume] = {0}", volume));
	
			if (bgmManager == null)
			{
				return;
			}
			
			// If the BGM source still holds a clip, for example after StopBgm, that clip is
			// resumed; only an emptied source, such as after ResetAudio, falls back to the title
			// clip.
			if (bgmManager.PlayingAudio.clip != null)
			{
				bgmManager.PlayingAudio.Play();
			}
			else
			{				
				
				// Unity still calls Start on its own later, which runs SetupBGM and Add again.
				if(CurTitleBgmClip == null)	//Start() 아직 실행되지 않았을때.
				{
					Start();
				}
				
				bgmManager.Change(CurTitleBgmClip, 0f);				
				UnityEngine.Debug.Log("SoundManager.PlayTitleBGM() : Playing audio clip is not exist! use default BGM instead.");
			}
			
			// The volume is applied after the clip is chosen, so a volume of 0 stops the music
			// that was just started.
			SetBackgroundVolume(volume);
		}

		/// <summary>
		/// The new GameObject is parented to the manager's transform, so the source is found under
		/// the manager in the hierarchy.
		/// </summary>
		private UnityEngine.AudioSource CreateAudioSource(string name)
		{
			var go = new UnityEngine.GameObject(name);
			go.transform.SetParent(transform);
			var audioSource = go.AddComponent<UnityEngine.AudioSource>();
			audioSource.playOnAwake = false;
			return audioSource;
		}

		/// <summary>
		/// Reload already sets Initialized itself; this method also registers the singleton with
		/// RootManager and only ever does both once unless SetInitialize(false) is called first.
		/// </summary>
		public void Initialize()
		{
			if (Initialized == true)
			{
				return;
			}

			Reload();

			MonoSingleton<global::RootManager>.Instance.SoundManagerInstance = MonoSingleton<Client.SoundManager>.Instance;

			Initialized = true;
		}
		
		public void SetInitialize( bool value)
		{
			Initialized = value;
		}

		/// <summary>
		/// The list and dictionary are rebuilt from scratch, so any DelayRemove still pending
		/// checks ContainsKey against the new dictionary. The sound table is reset and then loaded
		/// once per type from its named sheet.
		/// </summary>
		public void Reload()
		{
			m_DontOverlapSoundList = new System.Collections.Generic.List<string>();

			m_DontOverlapSoundList.Add("Landmark_build");
			m_DontOverlapSoundList.Add("Landmark_complete");
			m_DontOverlapSoundList.Add("IN_SIGN_APPEAR");
			m_DontOverlapSoundList.Add("IN_BUILDING");

			m_PlaySoundDic = new Dictionary<string, float>();

			TableMGR.Instance.SoundInfoData.Reset();

			TableMGR.Instance.SoundInfoData.Load(SoundInfoData.SoundType.BGM, "BGM");
			TableMGR.Instance.SoundInfoData.Load(SoundInfoData.SoundType.FX, "FX");
			TableMGR.Instance.SoundInfoData.Load(SoundInfoData.SoundType.VOICE, "Voice");

			Initialized = true;
		}

		/// <summary>
		/// A positive volume starts stopped music, and zero or less stops playing music; for
		/// example, 0.5 while stopped calls Play, and 0 while playing calls Stop.
		/// </summary>
		public void SetBackgroundVolume(float volume)
		{
			if (bgmManager == null)
			{
				return;
			}

			bgmManager.Volume = volume;

			if (volume > 0)
			{
				if (bgmManager.IsPlaying == false)
				{
					bgmManager.Play();
				}
			}
			else
			{
				if (bgmManager.IsPlaying == true)
				{
					bgmManager.Stop();
				}
			}
		}
		
		/// <summary>
		/// BGM reads the background setting and FX and VOICE share one setting; UNKNOWN or any
		/// other type gets full volume 1.
		/// </summary>
		private float GetVolume( SoundInfoData.SoundType type ) 
		{
			float volume = 1f;

			if (type == SoundInfoData.SoundType.BGM)
			{
				volume = Config.BackgroundVolume;
			}
			else if (type == SoundInfoData.SoundType.FX || type == SoundInfoData.SoundType.VOICE)
			{
				volume = Config.FXVoiceVolume;
			}

			return volume;
		}

		/// <summary>
		/// Clearing the clip and stopping each source also cuts off one-shots still playing on it;
		/// the BGM side is handed to BgmManager.Release.
		/// </summary>
		public void ReleaseAllSound()
		{
			if( fxAudioSource != null )
			{
				fxAudioSource.clip = null;
				fxAudioSource.Stop();
			}

			if( voiceAudioSource != null )
			{
				voiceAudioSource.clip = null;
				voiceAudioSource.Stop();
			}

			if (bgmManager != null)
			{
				bgmManager.Release();
			}
		}

		/// <summary>
		/// Only VOICE depends on the service target and language; BGM and FX each have one fixed
		/// directory.
		/// </summary>
		private string GetAssetBundleDirectory( SoundInfoData.SoundType type)
		{
			string directory = string.Empty;

			switch (type)
			{
				case SoundInfoData.SoundType.BGM:
					directory = Global.AssetBundlePathes.Sound_Bgm;
					break;

				case SoundInfoData.SoundType.FX:
					directory = Global.AssetBundlePathes.Sound_Fx;
					break;
				case SoundInfoData.SoundType.VOICE:
					directory = GetVoiceAssetBundleDirectory(AppSettings.Instance.ServiceTarget);
					break;
			}

			return directory;
		}

		/// <summary>
		/// Each service target has its own language rule, and all of them read the current language
		/// from AppSettings.
		/// </summary>
		private string GetVoiceAssetBundleDirectory(AppSettings.eServiceTarget serviceTarget)
		{
			string directory = string.Empty;

			switch (serviceTarget)
			{
				case AppSettings.eServiceTarget.Global:
					directory = GetVoiceAssetBundleDirectoryForGlobal(AppSettings.Instance.CurrentLanguage);
					break;
				case AppSettings.eServiceTarget.Korea:
					directory = GetVoiceAssetBundleDirectoryForKorea(AppSettings.Instance.CurrentLanguage);
					break;
				case AppSettings.eServiceTarget.Thailand:
					directory = GetVoiceAssetBundleDirectoryForThailand(AppSettings.Instance.CurrentLanguage);
					break;
				case AppSettings.eServiceTarget.China_Licensed:
					directory = GetVoiceAssetBundleDirectoryForChinaLicensed(AppSettings.Instance.CurrentLanguage);
					break;
				case AppSettings.eServiceTarget.China_NoLicensed:
					directory = GetVoiceAssetBundleDirectoryForChinaNoLicensed(AppSettings.Instance.CurrentLanguage);
					break;
			}

			return directory;
		}

		/// <summary>
		/// An unsupported language calls this method again with English, which hits a concrete
		/// case, so the recursion always ends after one step.
		/// </summary>
		private string GetVoiceAssetBundleDirectoryForGlobal(AppSettings.eSupportLanguage language)
		{
			string directory;

			switch (language)
			{
				case AppSettings.eSupportLanguage.kr:
					directory = Global.AssetBundlePathes.ServiceTarget_Global_Language_Korean_Sound_Voice;
					break;

				case AppSettings.eSupportLanguage.en:
					directory = Global.AssetBundlePathes.ServiceTarget_Common_Language_English_Sound_Voice;
					break;

				default:
					directory = GetVoiceAssetBundleDirectoryForGlobal(AppSettings.eSupportLanguage.en);
					break;
			}

			return directory;
		}

		/// <summary>
		/// Korea falls back to Korean rather than English for any language without its own case.
		/// </summary>
		private string GetVoiceAssetBundleDirectoryForKorea(AppSettings.eSupportLanguage language)
		{
			string directory;

			switch (language)
			{
				case AppSettings.eSupportLanguage.kr:
					directory = Global.AssetBundlePathes.ServiceTarget_Korea_Language_Korean_Sound_Voice;
					break;

				case AppSettings.eSupportLanguage.en:
					directory = Global.AssetBundlePathes.ServiceTarget_Common_Language_English_Sound_Voice;
					break;

				default:
					directory = GetVoiceAssetBundleDirectoryForKorea(AppSettings.eSupportLanguage.kr);
					break;
			}

			return directory;
		}

		/// <summary>
		/// Thailand falls back to Thai for any language without its own case.
		/// </summary>
		private string GetVoiceAssetBundleDirectoryForThailand(AppSettings.eSupportLanguage language)
		{
			string directory;

			switch (language)
			{
				case AppSettings.eSupportLanguage.th:
					directory = Global.AssetBundlePathes.ServiceTarget_Thailand_Language_Thailand_Sound_Voice;
					break;

				case AppSettings.eSupportLanguage.en:
					directory = Global.AssetBundlePathes.ServiceTarget_Common_Language_English_Sound_Voice;
					break;

				default:
					directory = GetVoiceAssetBundleDirectoryForThailand(AppSettings.eSupportLanguage.th);
					break;
			}

			return directory;
		}

		/// <summary>
		/// Traditional and simplified Chinese share one directory, and the fallback to chs lands in
		/// that same shared case.
		/// </summary>
		private string GetVoiceAssetBundleDirectoryForChinaLicensed(AppSettings.eSupportLanguage language)
		{
			string directory;

			switch (language)
			{
				case AppSettings.eSupportLanguage.cht:
				case AppSettings.eSupportLanguage.chs:
					directory = Global.AssetBundlePathes.ServiceTarget_ChinaLicensed_Language_Chinease_Common_Sound_Voice;
					break;

				case AppSettings.eSupportLanguage.en:
					directory = Global.AssetBundlePathes.ServiceTarget_Common_Language_English_Sound_Voice;
					break;

				default:
					directory = GetVoiceAssetBundleDirectoryForChinaLicensed(AppSettings.eSupportLanguage.chs);
					break;
			}

			return directory;
		}

		/// <summary>
		/// As in the licensed variant, both Chinese languages map to one directory and the cht
		/// fallback reaches it.
		/// </summary>
		private string GetVoiceAssetBundleDirectoryForChinaNoLicensed(AppSettings.eSupportLanguage language)
		{
			string directory;

			switch (language)
			{
				case AppSettings.eSupportLanguage.cht:
				case AppSettings.eSupportLanguage.chs:
					directory = Global.AssetBundlePathes.ServiceTarget_ChinaNoLicensed_Language_Chinease_Common_Sound_Voice;
					break;

				case AppSettings.eSupportLanguage.en:
					directory = Global.AssetBundlePathes.ServiceTarget_Common_Language_English_Sound_Voice;
					break;

				default:
					directory = GetVoiceAssetBundleDirectoryForChinaNoLicensed(AppSettings.eSupportLanguage.cht);
					break;
			}

			return directory;
		}

		/// <summary>
		/// 음원 파일 Load 후 얼마의 시간이 Playtime인지 체크
		/// </summary>
		/// <param name="Id">SoundInfo의 Id</param>       
		/// <param name="type">SoundType</param>    
		public float GetPlayTime(string Id, SoundInfoData.SoundType type)
		{
			// Returns 0 when the table has no entry or the clip fails to load; the clip is loaded
			// synchronously just to read its length in seconds.
			var info = TableMGR.Instance.SoundInfoData.FindFromId(Id, type);
			if (info == null)
			{
				UnityEngine.Debug.LogWarning(string.Format("SoundInfo not found ==> Type: {0}, Index: {1}", type, Id));
				return 0f;
			}
			float playTime = 0f;
			var directory = GetAssetBundleDirectory(type);
			var assetName = info.FileName;
			var path = Utility.CombinePath(directory, assetName);
			var audioClip = AssetBundleManagerExtensions.LoadAudioClip(path, assetName);

			if (audioClip != null)
			{
				playTime = audioClip.length;
			}

			return playTime;
		}
		
		/// <summary>
		/// Builds the same directory and file name path as the play methods, but only loads the
		/// clip and never plays it.
		/// </summary>
		public UnityEngine.AudioClip LoadAudioClip( SoundInfoData.SoundInfo info, SoundInfoData.SoundType type)
		{

			if (info == null)
			{
				return null;
			}

			var directory = GetAssetBundleDirectory(type);
			var assetName = info.FileName;
			var path = Utility.CombinePath(directory, assetName);
			return AssetBundleManagerExtensions.LoadAudioClip(path, assetName);
		}		


		/// <summary>
		/// Global and Korea share one rule, Thailand has its own, and every other target uses the
		/// global rule; the chosen clip is then registered under the "BgmMain-Default" key.
		/// </summary>
		private void SetupBGM()
		{
			switch (AppSettings.Instance.ServiceTarget)
			{
				case AppSettings.eServiceTarget.Global:
				case AppSettings.eServiceTarget.Korea:
					SetupBGMForGlobalService();
					break;

				case AppSettings.eServiceTarget.Thailand:
					SetupBGMForThailandService();
					break;

				default:
					SetupBGMForGlobalService();
					break;
			}

			bgmManager.Add("BgmMain-Default", CurTitleBgmClip);
		}

		private void SetupBGMForGlobalService()
		{
			if (AppSettings.Instance.CurrentLanguage != AppSettings.eSupportLanguage.kr)
			{
				CurTitleBgmClip = titleBgmClipAlternative;
			}
			else
			{
				CurTitleBgmClip = titleBgmClip;
			}
		}

		private void SetupBGMForThailandService()
		{
			CurTitleBgmClip = titleBgmClipAlternative;
		}

		/// <summary>
		/// A clip passed in, such as from the asynchronous load in Play(int), is used as is;
		/// otherwise it is loaded synchronously here. A BGM type replaces the music through Change,
		/// and every other type goes to PlayOneShot.
		/// </summary>
		private void PlayWithSoundInfo(string id, SoundInfoData.SoundType type, SoundInfoData.SoundInfo info, UnityEngine.AudioClip sourceAudioClip = null)
		{
			if (info == null)
			{
				return;
			}

			if (sourceAudioClip == null)
			{
				var directory = GetAssetBundleDirectory(type);
				var assetName = info.FileName;
				var path = UnityHelper.Utility.CombinePath(directory, assetName);
				sourceAudioClip = AssetBundleManagerExtensions.LoadAudioClip(path, assetName);
			}

			if (sourceAudioClip != null)
			{
				if (type == SoundInfoData.SoundType.BGM)
				{
					bgmManager.Change(sourceAudioClip, 0f);
				}
				else
				{					
					PlayOneShot(id, sourceAudioClip, type);
				}
			}
		}

		/// <summary>
		/// Waits the clip's length in seconds and then frees the id, so a no-overlap sound can play
		/// again once its previous instance has ended.
		/// </summary>
		IEnumerator DelayRemove(string id, float length)
		{
			yield return new WaitForSeconds(length);

			if (m_PlaySoundDic.ContainsKey(id))
			{
				m_PlaySoundDic.Remove(id);
			}
		}

		/// <summary>
		/// 정보에 맞는 파일 재생 처리
		/// </summary>
		private void PlayOneShot(string id, UnityEngine.AudioClip audioClip, SoundInfoData.SoundType type)
		{
			if (audioClip == null)
			{
				return;
			}

			// Example: if "Landmark_build" has a 2.5 s clip, the first call records it, plays it
			// and schedules removal after 2.5 s, and a second call within that time returns
			// silently. Ids not in the list always play.
			if (m_DontOverlapSoundList.Contains(id))
			{
				if (!m_PlaySoundDic.ContainsKey(id))
				{
					m_PlaySoundDic.Add(id, audioClip.length);
					StartCoroutine(DelayRemove(id, audioClip.length));
				}
				else
				{
					return;
				}
			}

			// BGM or UNKNOWN types reach neither branch, so nothing plays for them here.
			if (type == SoundInfoData.SoundType.VOICE)
			{
				voiceAudioSource.PlayOneShot(audioClip, GetVolume(type));
			}
			else if (type == SoundInfoData.SoundType.FX)
			{				
				fxAudioSource.PlayOneShot(audioClip, GetVolume(type));
			}
		}

		/// <summary>
		/// Unlike PlaySound, this path does not check the volume, and it loads the clip
		/// synchronously before playing it on the voice or effect source.
		/// </summary>
		public void PlayOneShot(int index, SoundInfoData.SoundType type)
		{
			var info = TableMGR.Instance.SoundInfoData.FindFromIndex(type, index);
			if (info == null)
			{
				UnityEngine.Debug.LogWarning(string.Format("SoundInfo not found ==> Type: {0}, Index: {1}", type, index));
				return;
			}

			var directory = GetAssetBundleDirectory(type);
			var assetName = info.FileName;
			var path = Utility.CombinePath(directory, assetName);
			var audioClip = AssetBundleManagerExtensions.LoadAudioClip(path, assetName);
			PlayOneShot(info.ID, audioClip, type);
		}

		/// <summary>
		/// The asset name is used directly as the file name without a table lookup. The empty id
		/// keeps these sounds out of the no-overlap rule.
		/// </summary>
		private void Play(string assetName, SoundInfoData.SoundType type)
		{
			float volume = GetVolume(type);

			// 볼륨값이 없으면 플레이 할 필요도 없다. 
			if (volume <= 0f)
			{
				return;
			}

			var directory = GetAssetBundleDirectory(type);
			var path = Utility.CombinePath(directory, assetName);
			var audioClip = AssetBundleManagerExtensions.LoadAudioClip(path, assetName);
			PlayOneShot(string.Empty, audioClip, type);
		}
		
		/// <summary>
		/// The clip is loaded through a callback, and PlayWithSoundInfo ignores a null result. A
		/// BGM entry here changes the music, and no volume check is made on this path.
		/// </summary>
		public void Play(int index, SoundInfoData.SoundType type)
		{
			var info = TableMGR.Instance.SoundInfoData.FindFromIndex(type, index);
			if (info == null)
			{
				UnityEngine.Debug.LogWarning(string.Format("SoundInfo not found ==> Type: {0}, Index: {1}", type, index));
				return;
			}

			var directory = GetAssetBundleDirectory(type);
			var assetName = info.FileName;
			var path = Utility.CombinePath(directory, assetName);
			AssetBundleManagerExtensions.LoadAudioClip(path, assetName, (audioClip) => 
			{
				PlayWithSoundInfo(info.ID, type, info, audioClip);
			});
		}

		/// <summary>
		/// 전달된 id로 사운드를 찾아서 재생 처리.
		/// </summary>
		public void PlaySound(string id, SoundInfoData.SoundType type = SoundInfoData.SoundType.UNKNOWN)
		{
			if (string.IsNullOrEmpty(id))
			{
				return;
			}

			SoundInfoData.SoundInfo info = null;
			// With UNKNOWN, the table lookup is given the type by ref so that the volume check
			// below can use the resolved type.
			if (type == SoundInfoData.SoundType.UNKNOWN)
			{
				info = TableMGR.Instance.SoundInfoData.FindFromId(id, ref type);
			}
			else
			{
				info = TableMGR.Instance.SoundInfoData.FindFromId(id, type);
			}

			// The volume is checked before the missing-entry check, so a muted type returns
			// quietly either way.
			float volume = GetVolume(type);

			// 볼륨값이 없으면 플레이 할 필요도 없다. 
			if (volume <= 0f)
			{
				return;
			}

			if (info != null)
			{
				PlayWithSoundInfo(id, type, info);
			}
		}

		public void StopBgm()
		{
			if (bgmManager == null)
			{
				return;
			}

			bgmManager.Stop();
		}

		// 숫자에 따른 사운드 파일 출력
		public string GetDiceNumberSound(int diceValue)
		{
			string soundStr;
			switch (diceValue)
			{
				case 1:
					soundStr = "One";
					break;

				case 2:
					soundStr = "Two";
					break;

				case 3:
					soundStr = "Three";
					break;

				case 4:
					soundStr = "Four";
					break;

				case 5:
					soundStr = "Five";
					break;

				case 6:
					soundStr = "Six";
					break;

				case 7:
					soundStr = "Seven";
					break;

				case 8:
					soundStr = "Eight";
					break;

				case 9:
					soundStr = "Nine";
					break;

				case 10:
					soundStr = "Ten";
					break;

				case 11:
					soundStr = "Eleven";
					break;

				case 12:
					soundStr = "Twelve";
					break;

				case 13:
					soundStr = "Thirteen";
					break;

				case 14:
					soundStr = "Fourteen";
					break;

				case 15:
					soundStr = "Fifteen";
					break;

				case 16:
					soundStr = "Sixteen";
					break;

				case 17:
					soundStr = "Seventeen";
					break;

				case 18:
					soundStr = "Eighteen";
					break;

				default:
					soundStr = string.Empty;
					break;
			}

			return soundStr;
		}

		/// <summary>
		/// Resolves the hero index to its hero info and then to its resource row, and hands that
		/// row's VoiceGet field to Play as a voice sound; a missing row at either step plays
		/// nothing.
		/// </summary>
		public void PlaySoundHeroGet(int heroIdx)
		{
			var charHeroInfo = TableMGR.Instance.CharHeroInfoData.FindFromHeroIndex(heroIdx, true);
			if (charHeroInfo == null)
			{
				return;
			}

			var charResHero = TableMGR.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
			if (charResHero == null)
			{
				return;
			}

			this.Play(charResHero.VoiceGet, SoundInfoData.SoundType.VOICE);
		}
		/// <summary>
		/// Same lookup chain as PlaySoundHeroGet, but plays the resource row's VoiceSm field.
		/// </summary>
		public void PlaySoundHeroUse(int heroIdx)
		{
			var charHeroInfo = TableMGR.Instance.CharHeroInfoData.FindFromHeroIndex(heroIdx, true);
			if (charHeroInfo == null)
			{
				return;
			}

			var charResHero = TableMGR.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
			if (charResHero == null)
			{
				return;
			}

			this.Play(charResHero.VoiceSm, SoundInfoData.SoundType.VOICE);
		}

		//Block 도착
		public void OnBlockEnter(CBlock block, CPlayer player)
		{
			// Nothing plays unless both objects are present and a game is in progress.
			if (player == null || block == null)
			{
				return;
			}

			if (!GameController.Instance.IsGamePlaying)
				return;

			BlockInfo baseInfo = block.GetBaseInfo();

			// Arriving on the movement's destination plays a sound by block type and then clears
			// DestBlock, so later block entries take the pass-through branch instead.
			if (block == LandMGR.DestBlock)
			{
				if (baseInfo != null)
				{
					switch (baseInfo.Type)
					{
						case 6:
							this.Play("Historic_site", SoundInfoData.SoundType.VOICE);
							break;

						case 5:
							this.Play("Start_point", SoundInfoData.SoundType.VOICE);
							break;

						case 3:
							
							// The tour site arrival effect plays only for the user's own player.
							if (GameController.Instance.IsUserPlayer(player))
							{
								this.PlaySound("IN_ARRIVE_TOURSITE", SoundInfoData.SoundType.FX);
							}							
							break;
					}
				}
				
				LandMGR.DestBlock = null;
			}
			else if (LandMGR.DestBlock != null && baseInfo != null)
			{
				// While a destination is still set, passing over a type 5 block plays the salary
				// voice instead of the arrival voice.
				switch (baseInfo.Type)
				{
					case 5:
						this.PlaySound("Salary_Get", SoundInfoData.SoundType.VOICE);
						break;
				}				
			}
		}

		//Block 이탈
		public void OnBlockExit(CBlock block, CPlayer player)
		{
			if (player == null || block == null)
			{
				return;
			}
		}


		#region AniEventSound

		/// <summary>
		/// 애니메이션에 사운드 이벤트 삽입
		/// </summary>
		/// <param name="tAnimation">Animation.</param>
		/// <param name="tClipName">Clip name.</param>
		/// <param name="tAniEventTime">Ani event time.</param>
		/// <param name="tAniEventFunctionName">Ani event function name.</param>
		public void SetAniAddEventSound(Animation tAnimation, string tClipName, float tAniEventTime, string tAniEventFunctionName)
		{
			// The event is added only if the clip has no existing event with the same function
			// name, whatever its time, so repeated calls do not stack duplicate events.
			AnimationEvent AniEvent = new AnimationEvent();
			AniEvent.time = tAniEventTime;
			AniEvent.functionName = tAniEventFunctionName;

			bool IsSameEvent = false;
			if (tAnimation.GetClip(tClipName).events.Length == 0)
			{
				tAnimation.GetClip(tClipName).AddEvent(AniEvent);
			}
			else
			{
				for (int i = 0; i < tAnimation.GetClip(tClipName).events.Length; i++)
				{
					if (AniEvent.functionName == tAnimation.GetClip(tClipName).events[i].functionName)
					{
						IsSameEvent = true;
						break;
					}
				}
				if (!IsSameEvent)
				{
					tAnimation.GetClip(tClipName).AddEvent(AniEvent);
				}
			}

		}
		#endregion
		
		/// <summary>
		/// Clearing both the title clip and the BGM source's clip makes the next PlayTitleBGM run
		/// Start again and take its fallback branch.
		/// </summary>
		public void ResetAudio()
		{			
			CurTitleBgmClip = null;			

			bgmManager.Clear();			

			bgmManager.PlayingAudio.clip = null;			
		}

		/// <summary>
		/// Start is called by Unity and may also be called earlier by PlayTitleBGM; each call
		/// repeats SetupBGM.
		/// </summary>
		void Start()
		{
			SetupBGM();
		}

	}
}
