/*
 * Fills a hero skill tooltip for a given hero index and level from the hero, resource, character
 * and skill tables. Pressing back closes the tooltip through the dice button that opened it.
 */
using UnityEngine;

public sealed class GameUI_SummonHero : ViewController
{
	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private UILabel descriptionLabel;
	[SerializeField]
	private UILabel tipLabel;
	[SerializeField]
	private UISprite iconSprite;
	[SerializeField]
	private UISprite starSprite;
	[SerializeField]
	private UILabel levelLabel;

	private dalmeTra.BlueMarbleM.Client.UI.GameUI_DiceButton diceButton;

	// Use this for initialization
	private void Start()
	{
		AllowBackKey = true;
	}

	/// <summary>
	/// The tooltip must be initialised before display, because this method stores the dice button
	/// that BackButton needs.
	/// </summary>
	public void Initialize(int heroIndex, int heroLevel, dalmeTra.BlueMarbleM.Client.UI.GameUI_DiceButton diceButton)
	{
		this.diceButton = diceButton;
		CCharHeroInfo tableHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex, true);
		CResCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(tableHeroInfo.charResIdx);
		CCharInfo herotableinfo = SingletonGO<TableMGR>.Instance.GetCharInfoByHeroIdx(heroIndex);

		// Skill[0] supplies the description; if no skill info is found, a red fallback string is
		// shown instead.
		CCharHeroSkillInfo info = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(tableHeroInfo.Skill[0]);

		iconSprite.spriteName = charHeroInfo.SkillIconSpriteName;
		// The star sprite name is built from the star count, so 3 stars gives
		// img_heroskill_star_3.
		starSprite.spriteName = string.Format("img_heroskill_star_{0}", tableHeroInfo.Stars);
		levelLabel.text = string.Format("Lv.{0}", heroLevel);
		nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(herotableinfo.CharNameStrIdx);
        if(info != null)
        {
            string description = string.Format(" [FFE670]{0}[-]", ComUtils.StringFormat(SingletonGO<StrMGR>.Instance.GetString(info.ActionStrIdx), info.Aparam));
            descriptionLabel.text = string.Format("{0}{1}", SingletonGO<StrMGR>.Instance.GetString(info.ConditionStrIdx), description);
        }
        else
            descriptionLabel.text = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176));
		// The tip reuses info for BasicSkill, and its summon cost is derived from that skill, the
		// hero's max level and the given level.
		info = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(tableHeroInfo.BasicSkill);
		tipLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 197), ComUtils.GetHeroSkillSummonMoney(info, tableHeroInfo.MaxLv, heroLevel));
	}
	/// <summary>
	/// Does nothing when no dice button was passed to Initialize.
	/// </summary>
	protected override void BackButton()
	{
		if (diceButton != null)
		{
			UICamera.selectedObject = null;
			diceButton.RemoveTooltip();
		}
	}
}
