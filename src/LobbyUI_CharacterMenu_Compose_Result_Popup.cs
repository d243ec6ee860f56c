/*
 * Shows the result of a character compose in a popup. CreateContents reads the result, target and
 * selected characters from the intent and loads a 3D model for each under its own root. It then
 * plays an effect animation and reveals the result info panel only after the clip plus one second.
 * A close click while the panel is still hidden skips the effect and allows closing half a second
 * later. A click once m_Delay is set removes the popup and starts the gold subtraction effect.
 */
using dalmeTra.BlueMarbleM.Client;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class LobbyUI_CharacterMenu_Compose_Result_Popup : ViewController
{
	public Data_Character m_Data_Character_Result;
	private Data_Character m_Data_Character_Tgt;
	private Data_Character m_Data_Character_Selected;
	public UISprite m_Title;

	public GameObject m_ResultCharInfo;

	public UILabel m_CharacterName;

	public UISprite m_CharacterGrade;

	public GameObject m_FxPref;

	[SerializeField]
	private Transform m_ResultCharModelRoot;

	[SerializeField]
	private Transform m_TargetCharModelRoot;

	[SerializeField]
	private Transform m_SelectedCharModelRoot;

	[SerializeField]
	private Animation m_fxAni;

	public List<GameObject> m_AniGameObjectList;

	/// <summary>
	/// Gates closing. Only DelayCoroutine or ShowResultInfoAfterFxAni set it, so a click before
	/// either finishes does nothing.
	/// </summary>
	private bool m_Delay;

	private void Start()
	{
		// Places the lobby top menu two depth levels below this popup's panel.
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(base.RootView.GetComponent<UIPanel>().depth - 2);
	}

	public void OnCharacterComposeResultPopupCloseClick()
	{
		// A hidden info panel means the effect is still pending, so this click skips it instead of
		// closing.
		if (!m_ResultCharInfo.activeSelf)
		{
			m_fxAni.Stop();
			for (int i = 0; i < m_AniGameObjectList.Count; i++)
			{
				m_AniGameObjectList[i].SetActive(false);
			}
			Config.GetVibrate();
			m_ResultCharModelRoot.gameObject.SetActive(true);
			m_ResultCharModelRoot.localScale = Vector3.one * 70f;
			m_ResultCharInfo.SetActive(true);
			// After a skip, closing needs another click at least half a second later.
			StartCoroutine(DelayCoroutine());
		}
		else if (m_Delay)
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
			LobbySceneController.Instance.performanceSubtractGold(LobbySceneController.Instance.m_GoldIconTransForm, 1.5f, true);
		}
	}

	private IEnumerator DelayCoroutine()
	{
		yield return new WaitForSeconds(0.5f);
		m_Delay = true;
	}

	public override void DestroyContents()
	{
		Dictionary<string, object> intentReturn = new Dictionary<string, object>();
		// Tells the view that receives IntentReturn that this popup has closed.
		intentReturn.Add("character_compose_result_popup", true);
		base.IntentReturn = intentReturn;
	}

	public override void CreateContents()
	{
		if (base.Intent != null)
		{
			LoadFxPref();
			// Only the result key is tested; the models and info are set only when all three
			// characters are non-null, while the sound and title still apply either way.
			if (base.Intent.ContainsKey("data_char_compose_result"))
			{
				Data_Character data_Character = (Data_Character)base.Intent["data_char_compose_result"];
				Data_Character data_Character2 = (Data_Character)base.Intent["data_char_compose_target"];
				Data_Character data_Character3 = (Data_Character)base.Intent["data_char_compose_selected"];
				if (data_Character != null && data_Character2 != null && data_Character3 != null)
				{
					m_Data_Character_Result = data_Character;
					m_Data_Character_Tgt = data_Character2;
					m_Data_Character_Selected = data_Character3;
					ResetCharacterComposeResult();
					SetCharacterComposeResultInfo();
				}
			}
			UnityHelper.MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.PlaySound("CHAR_COMPOSE", SoundInfoData.SoundType.FX);
			// Cleared so a later CreateContents call skips loading and sound and only sets the
			// title.
			base.Intent = null;
		}
		m_Title.spriteName = "img_combine_result";
	}

	private void ResetCharacterComposeResult()
	{
		m_ResultCharInfo.SetActive(false);
	}

	private void LoadFxPref()
	{
		// Kept disabled until SetCharacterComposeResultInfo has loaded the models and turns it
		// back on.
		m_fxAni.enabled = false;
	}

	private void SetCharacterComposeResultInfo()
	{
		m_ResultCharInfo.SetActive(true);
		int charIdx = m_Data_Character_Result.m_CharIdx;
		CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
		if (charCardInfoByIdx != null)
		{
			m_CharacterGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfoByIdx.Grade).ToLower();
			CCharInfo charInfoByResIdx = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfoByIdx.ResIdx);
			if (charInfoByResIdx != null)
			{
				m_CharacterName.text = SingletonGO<StrMGR>.Instance.GetString(charInfoByResIdx.CharNameStrIdx);
			}
			Set3DCharacterModel(m_Data_Character_Result.m_CharIdx, m_ResultCharModelRoot);
			Set3DCharacterModel(m_Data_Character_Tgt.m_CharIdx, m_TargetCharModelRoot);
			Set3DCharacterModel(m_Data_Character_Selected.m_CharIdx, m_SelectedCharModelRoot);
			m_fxAni.enabled = true;
			// The coroutine hides the panel at once and shows it after the clip length plus one
			// second; a 2 s clip shows it at 3 s.
			StartCoroutine(ShowResultInfoAfterFxAni(m_fxAni.clip.length));
		}
	}

	private void Set3DCharacterModel(int charIdx, Transform modelRoot)
	{
		CResCharCardInfo resCharCardByIdx = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(charIdx);
		if (resCharCardByIdx != null)
		{
			// Clearing old children makes repeated calls replace the model instead of stacking
			// copies.
			ComUtils.DestroyChildAll(modelRoot);
			string model = resCharCardByIdx.Model;
			GameObject gameObject = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", model), model, modelRoot, true);
			if (gameObject != null)
			{
				Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>();
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					// Every transform of the loaded model, root included, moves to the layer named
					// UI.
					componentsInChildren[i].gameObject.layer = LayerMask.NameToLayer("UI");
				}
			}
		}
	}

	private IEnumerator ShowResultInfoAfterFxAni(float aniLength)
	{
		m_ResultCharInfo.SetActive(false);
		yield return new WaitForSeconds(aniLength + 1f);
		Config.GetVibrate();
		m_ResultCharInfo.SetActive(true);
		m_Delay = true;
	}
}
