/*
 * Shows the result of combining two ooparts. CreateContents reads the result item and both source
 * items from Intent. When a result is present, Setinfo fills a detail panel and three item slots,
 * restarts the animation, and starts a coroutine. After the clip ends, that coroutine swaps the
 * effect object for the result panel; OnClickSkip makes the same swap at once. The three DataUI
 * fields are set only in CreateContents and must hold values before Setinfo reads them.
 */
using System.Collections;
using static ComUtils;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class LobbyUI_CharacterMenu_Ooparts_Compose_Result_Popup : ViewController
	{
		public Transform ResultBG;

		public UISprite m_ResultItemBg;

		public UISprite m_ResultItemLineBg;

		public UITexture m_ResultItemIcon;

		public UISprite m_ResultItemGrade;

		public UILabel m_ResultItemName;

		public UILabel m_ResultItemInfo;

		public UISprite m_Title;

		public UILabel m_OkBtn;

		public GameObject m_fxPref;

		public Animation m_Animation;

		public UIItemDisplayListInfo m_TargetOopart1;

		public UIItemDisplayListInfo m_TargetOopart2;

		public UIItemDisplayListInfo m_ResultOopart;

		private DataUI_Ooparts m_DataUI_Result_Ooparts;

		private DataUI_Ooparts m_DataUI_Targetmain_Ooparts;

		private DataUI_Ooparts m_DataUI_Target_Ooparts;

		private void Start()
		{
			// Sets the lobby top menu two depth levels below this popup's panel, so the popup
			// draws above it.
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
		}

		public override void CreateContents()
		{
			// Intent is cleared at the end, so a later call with no new Intent does nothing. The
			// sound plays whenever Intent is non-null, even when the result key is absent.
			if (Intent != null)
			{
				if (Intent.ContainsKey("data_UI_Ooparts_Result"))
				{
					DataUI_Ooparts resultOoparts = (DataUI_Ooparts)Intent["data_UI_Ooparts_Result"];
					// Only the result key is checked; the two target keys are read without a check
					// and are expected whenever the result key is present.
					DataUI_Ooparts targetmainOoparts = (DataUI_Ooparts)Intent["data_UI_Ooparts_Targetmain"];
					DataUI_Ooparts targetOoparts = (DataUI_Ooparts)Intent["data_UI_Ooparts_Target"];
					// A null result leaves the fields unset and skips Setinfo, so no item data is
					// shown.
					if (resultOoparts != null)
					{
						m_DataUI_Result_Ooparts = resultOoparts;
						m_DataUI_Targetmain_Ooparts = targetmainOoparts;
						m_DataUI_Target_Ooparts = targetOoparts;
						Setinfo();
					}
				}
				UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("OOPARTSS_COMPOSE", SoundInfoData.SoundType.FX);
				Intent = null;
			}
		}

		public void OnClickCloseBtn()
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
			LobbySceneController.Instance.performanceSubtractGold(LobbySceneController.Instance.m_GoldIconTransForm, 1.5f, true);
		}

		public void OnClickSkip()
		{
			// Gives the same end state as the coroutine. The coroutine is not stopped, so it
			// repeats these two calls later.
			m_fxPref.SetActive(false);
			ResultBG.gameObject.SetActive(true);
		}

		private void Setinfo()
		{
			ResultOopart();
			// The result panel stays hidden until the effect animation finishes or is skipped.
			ResultBG.gameObject.SetActive(false);
			Animation animation = m_Animation;
			animation.enabled = false;
			TargetOpart(m_TargetOopart1, m_DataUI_Targetmain_Ooparts);
			TargetOpart(m_TargetOopart2, m_DataUI_Target_Ooparts);
			TargetOpart(m_ResultOopart, m_DataUI_Result_Ooparts);
			animation.enabled = true;
			// The wait is based on the clip's length, so changing the clip changes when the result
			// appears.
			StartCoroutine(ShowResultInfoAfterFxAni(animation.clip.length));
		}

		private void ResultOopart()
		{
			CCharOopartsInfo oopartsInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_DataUI_Result_Ooparts.m_OpartIdx, true);
			CCharOopartsSkillInfo oopartsSkillInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(oopartsInfoByIdx.Skill[0]);
			CCharOopartsGrowupInfo charOopartsGrowupInfoByGrade = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfoByIdx.grade);
			CCharOopartsResourceInfo oopartsResourceInfoByResIdx = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfoByIdx.ResIdx);
			// MaxEnhance - m_Level is the number of enhancement levels the result is below its
			// grade's maximum; skill values are scaled down by it. For example, MaxEnhance 10 and
			// level 7 give a gap of 3.
			string skillText = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfoByIdx.ConditionStrIdx) + "[9BC1FFFF]" + SetOopartsSkillText(oopartsSkillInfoByIdx, charOopartsGrowupInfoByGrade.MaxEnhance - m_DataUI_Result_Ooparts.m_Level) + "[-]";
			if (oopartsSkillInfoByIdx.SProbANum > 0)
			{
				// For example, Sprob 50, SProbANum 5 and a gap of 3 give 50 - 3 * 5 = 35, which is
				// formatted into string 811. This branch adds no line break, unlike the one below.
				int procChance = oopartsSkillInfoByIdx.Sprob - (charOopartsGrowupInfoByGrade.MaxEnhance - m_DataUI_Result_Ooparts.m_Level) * oopartsSkillInfoByIdx.SProbANum;
				skillText = skillText + "[FF5565FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), procChance) + "[-]";
			}
			else if (oopartsSkillInfoByIdx.Sprob < 100)
			{
				// A chance that does not scale is shown on its own line only when it is under 100;
				// at 100 or more it is left out.
				skillText = skillText + "\n[FF5565FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(811), oopartsSkillInfoByIdx.Sprob) + "[-]";
			}
			m_ResultItemBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			m_ResultItemLineBg.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			m_ResultItemIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResourceInfoByResIdx.IconSpriteName);
			// The grade badge uses the grade stored in the data, while the background and frame
			// use the grade from the table row.
			m_ResultItemGrade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(m_DataUI_Result_Ooparts.m_Grade).ToLower();
			m_ResultItemName.text = "[659FFFFF]" + SingletonGO<StrMGR>.Instance.GetString(oopartsInfoByIdx.NameStrIdx) + "[-]";
			m_ResultItemInfo.text = skillText;
			m_Title.spriteName = "img_combine_result";
			m_OkBtn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13);
		}

		private void TargetOpart(UIItemDisplayListInfo Target, DataUI_Ooparts Ooparts)
		{
			// Fills one slot's three grade sprites from the table grade and its icon from the
			// resource row. Level and skill text are not shown here.
			CCharOopartsInfo oopartsInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(Ooparts.m_OpartIdx, true);
			CCharOopartsResourceInfo oopartsResourceInfoByResIdx = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfoByIdx.ResIdx);
			UISprite gradeSpriteBg = Target.gradeSpriteBg;
			UISprite gradeSpriteLine = Target.gradeSpriteLine;
			UISprite gradeSprite = Target.gradeSprite;
			UITexture iconTexture = Target.iconTexture;
			gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
			iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResourceInfoByResIdx.IconSpriteName);
		}

		/// <summary>
		/// An aNumP entry of -1 means that parameter does not scale with levelGab. The first Aparam
		/// entry of -1 ends the parameter list and picks how many values are formatted. For
		/// example, Aparam {20, -1, …}, aNumP {2, …} and levelGab 3 give 20 - 6 = 14, passed as one
		/// argument.
		/// </summary>
		private string SetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
		{
			string result = string.Empty;
			int param0 = oopartsSkillInfo.Aparam[0];
			int param1 = oopartsSkillInfo.Aparam[1];
			int param2 = oopartsSkillInfo.Aparam[2];
			int param0Step = oopartsSkillInfo.aNumP[0];
			int param1Step = oopartsSkillInfo.aNumP[1];
			int param2Step = oopartsSkillInfo.aNumP[2];
			int addParam0 = param0;
			int addParam1 = param1;
			int addParam2 = param2;
			if (param0Step != -1)
			{
				addParam0 = param0 - levelGab * param0Step;
			}
			if (param1Step != -1)
			{
				addParam1 = param1 - levelGab * param1Step;
			}
			if (param2Step != -1)
			{
				addParam2 = param2 - levelGab * param2Step;
			}
			// The four branches cover every case, so an action string is always returned.
			if (param0 == -1)
			{
				result = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
			}
			else if (param0 != -1 && param1 == -1)
			{
				result = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0);
			}
			else if (param1 != -1 && param2 == -1)
			{
				result = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0, addParam1);
			}
			else if (param2 != -1)
			{
				result = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0, addParam1, addParam2);
			}
			return result;
		}

		private IEnumerator ShowResultInfoAfterFxAni(float aniLength)
		{
			// Waits one second longer than the clip before showing the result.
			yield return new WaitForSeconds(aniLength + 1f);
			Config.GetVibrate();
			m_fxPref.SetActive(false);
			ResultBG.gameObject.SetActive(true);
		}
	}
}
