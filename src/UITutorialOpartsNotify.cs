/*
 * Shows a notification for one oopart, looked up by index, and plays its animation. Set reads the
 * oopart's table entry, its resource entry and its first skill. It fills the icon, name, detail
 * text and three grade sprites, then starts a coroutine that waits for the animation to stop.
 * GetOopartsSkillText formats the skill's action string with as many parameters as the skill
 * defines.
 */
using System.Collections;
using UnityEngine;

public sealed class UITutorialOpartsNotify : MonoBehaviour
{
	[SerializeField]
	private UITexture iconTexture;

	[SerializeField]
	private UILabel nameLabel;

	[SerializeField]
	private UILabel detailLabel;

	[SerializeField]
	private UISprite gradeSprite;

	[SerializeField]
	private UISprite gradeFrameSprite;

	[SerializeField]
	private UISprite gradeBackgroundSprite;

	[SerializeField]
	private Animation animation;

	public void Set(int opartsIndex)
	{
		// The object is activated before Play, and StartCoroutine below also needs the object to
		// be active.
		base.gameObject.SetActive(true);
		animation.Play();
		CCharOopartsInfo oopartsInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartsIndex, true);
		CCharOopartsResourceInfo oopartsResourceInfoByResIdx = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfoByIdx.ResIdx);
		// Only the first entry in Skill is shown, so Skill must have at least one element.
		CCharOopartsSkillInfo oopartsSkillInfoByIdx = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(oopartsInfoByIdx.Skill[0]);
		string conditionText = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfoByIdx.ConditionStrIdx);
		string oopartsSkillText = GetOopartsSkillText(oopartsSkillInfoByIdx);
		// If the resource has no icon name, the texture is disabled and the previous icon is not
		// shown.
		if (!string.IsNullOrEmpty(oopartsResourceInfoByResIdx.IconSpriteName))
		{
			iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResourceInfoByResIdx.IconSpriteName);
			iconTexture.enabled = true;
		}
		else
		{
			iconTexture.enabled = false;
		}
		nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(oopartsInfoByIdx.NameStrIdx);
		// The skill text follows a line break and starts with an NGUI color tag.
		detailLabel.text = conditionText + "\n[FFDE00]" + oopartsSkillText;
		// The grade string is lowercased and added as a suffix to three sprite names. A
		// hypothetical grade "A" gives oopart_grade_a, img_ooparts_frame_grade_a and
		// img_ooparts_back_a.
		string gradeName = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfoByIdx.grade).ToLower();
		gradeSprite.spriteName = "oopart_grade_" + gradeName;
		gradeFrameSprite.spriteName = "img_ooparts_frame_grade_" + gradeName;
		gradeBackgroundSprite.spriteName = "img_ooparts_back_" + gradeName;
		StartCoroutine(WaitAnimation());
	}

	private IEnumerator WaitAnimation()
	{
		// Yields once per frame until the animation stops playing.
		while (animation.isPlaying)
		{
			yield return null;
		}
	}

	private string GetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo)
	{
		string empty = string.Empty;
		// Aparam must hold at least three entries, and -1 marks a parameter that is not used.
		int param0 = oopartsSkillInfo.Aparam[0];
		int param1 = oopartsSkillInfo.Aparam[1];
		int param2 = oopartsSkillInfo.Aparam[2];
		// The number of format arguments equals the number of leading parameters that are not -1.
		// For example, {10, 5, -1} formats with 10 and 5, and {-1, x, y} returns the raw string
		// with no formatting.
		if (param0 == -1)
		{
			return SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
		}
		// Once param1 is -1, param2 is ignored, so {7, -1, 3} formats with 7 only.
		if (param0 != -1 && param1 == -1)
		{
			return string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), param0);
		}
		if (param1 != -1 && param2 == -1)
		{
			return string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), param0, param1);
		}
		if (param2 != -1)
		{
			return string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), param0, param1, param2);
		}
		return empty;
	}
}
