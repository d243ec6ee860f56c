/*
 * In-game popup that lets a player pick which hero to revive with. Init checks the player and hero
 * list, then fills one prepared slot per hero, tags each slot with its hero index and centres the
 * visible slots in a row. Clicking a slot sends that index. Cancel or auto-play sends -99. Each of
 * these paths sends SelectTarget(2, ...) and returns the popup to the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;


public class UI_SelectSkillRevival : GameUIPopupWithAuto
{
	public UILabel m_Title;
	public UILabel m_Text;
	public UILabel m_Detail;

	public List<GameObject> m_SkillList = new List<GameObject>();

	public void Init(CPlayer p, int[] heroIdxList = null)
	{
		// A missing player or an empty hero list is handled as a cancel, so a no-revival selection
		// is still sent and the popup is recycled.
		if (p == null || heroIdxList == null || heroIdxList.Length == 0)
		{
			this.OnClickCancel();
			return;
		}

		int plyIdx = GameController.Instance.GetPlayerIndex(p);
		if (plyIdx < 0 || plyIdx >= SingletonGO<AppMGR>.Instance.PlayerInfos.Count)
		{
			this.OnClickCancel();
			return;
		}

		this.m_Title.text = SingletonGO<StrMGR>.Instance.GetString(Category.EVENTS, 75);      // 부활 스킬 선택
		this.m_Text.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 84);      // 부활할 캐릭터를 선택하세요!
		this.m_Detail.text = SingletonGO<StrMGR>.Instance.GetString(Category.EVENTS, 76);     // "원하는 캐릭터를 선택하면\n해당 캐릭터로 부활합니다."

		int len = heroIdxList.Length;

		// Every slot is hidden first. A slot is shown again only when it has a hero, a UIUserData
		// component and both table lookups succeed, so extra slots stay hidden.
		for (int i = 0; i < this.m_SkillList.Count; ++i)
		{
			GameObject obj = this.m_SkillList[i];
			obj.SetActive(false);
			if (len > i)
			{
				int heroIdx = heroIdxList[i];
				UIUserData userData = obj.GetComponent<UIUserData>();
				if (userData == null)
					continue;
				userData.m_Tag = heroIdx;       // 부활시킬 캐릭터 heroIdx 저장!

				CCharHeroInfo heroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx);
				if (heroInfo != null)
				{
					CResCharHeroInfo resInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(heroInfo.charResIdx);
					if (resInfo != null)
					{
						UITexture icon = ComUtils.GetComponentInChildren<UITexture>(obj, "icon");
						UILabel text_skill = ComUtils.GetComponentInChildren<UILabel>(obj, "text_skill");
						UISprite active = ComUtils.GetComponentInChildren<UISprite>(obj, "active");
						UISprite grade = ComUtils.GetComponentInChildren<UISprite>(obj, "grade");
						icon.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(resInfo.SkillIconSpriteName + "_n");
						icon.MakePixelPerfect();

						grade.spriteName = "img_heroskill_star_" + heroInfo.Stars.ToString();
						grade.MakePixelPerfect();

						text_skill.gameObject.SetActive(false);
						active.gameObject.SetActive(false);

						// The row offset centres slots 170 apart. For 3 heroes the start is -170,
						// giving -170, 0, 170. For 2 heroes it is -170+85 = -85, giving -85, 85.
						// Every slot sits at y 40.
						Vector3 depSum = new Vector3((len / 2) * -170 + (1 - len % 2) * 85, 0, 0);
						Vector3 p3 = depSum + new Vector3(170 * i, 40, 0);
						obj.transform.localPosition = p3;
						obj.SetActive(true);
					}
				}
			}
		}
	}

	public void OnClickHero(GameObject go)
	{
		UIUserData userData = go.GetComponent<UIUserData>();
		if (userData != null)
		{
			int heroIdx = userData.m_Tag;
			PacketSend.SelectTarget(2, heroIdx);
			InGamePoolManager.Recycle(base.gameObject, 0);
		}
	}

	protected override void OnPlayAuto()
	{
		this.OnClickCancel();
	}

	public void OnClickCancel()
	{
		PacketSend.SelectTarget(2, -99);    // 부활하지 않음!
		InGamePoolManager.Recycle(base.gameObject, 0);
	}
}
