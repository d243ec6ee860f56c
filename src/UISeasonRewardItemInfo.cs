/*
 * Fills one row of a season reward list. SetItemDisplay shows the rank range, with a color and
 * title chosen by the row index, then gives each reward slot an icon through SetItem, which also
 * records that reward's localized name. RewardNameList is rebuilt in slot order on every
 * SetItemDisplay call, so OnPressItem can find a name by the same index as RewardTextureList and
 * show it in a floating label that OnReleaseItem hides.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using UnityHelper;

using dalmeTra.BlueMarbleM.Client;

public class UISeasonRewardItemInfo : UIItemDisplayInfo
{
	[Header("Rank")]
	public UISprite RankSprite;
	public UILabel RankLabel;

	[Header("Reward")]
	public List<UITexture> RewardTextureList;
	public List<UILabel> RewardCountLabelList;
	public UILabel SelectRewardItemLabel;

	/// <summary>
	/// Holds one name per shown reward, added by SetItem in slot order, so entry i matches
	/// RewardTextureList[i].
	/// </summary>
	private List<string> RewardNameList = new List<string>();
	/// <summary>
	/// Local offset of the name label inside the pressed icon: 72 units up on the y axis.
	/// </summary>
	private Vector3 SelectVector = new Vector3(0f, 72f, 0f);

	public void SetItemDisplay(CSeasonRewardDataInfo rewarddatainfo, int idx)
	{
		SelectRewardItemLabel.gameObject.SetActive(false);
		RewardNameList.Clear();

		// A MaxRank of 1 means the range is a single top place, so the sprite replaces the text
		// label; the label text is still written below while it is hidden.
		bool iscrest = rewarddatainfo.MaxRank == 1;

		RankLabel.gameObject.SetActive(!iscrest);  // 등수
		RankSprite.gameObject.SetActive(iscrest);  // 상위 1명

		string titlestring = string.Empty;
		string colorstring = string.Empty;

		// Row 1 gets title string 111 with its own color; rows 2 and up get title 112, and row 2
		// has a color apart from the rest.
		if (idx == 1)
		{
			titlestring = StrMGR.Instance.GetString((int)StrMGR.Local.PVP, 111);
			colorstring = "[EB8119FF]";
		}
		else
		{
			titlestring = StrMGR.Instance.GetString((int)StrMGR.Local.PVP, 112);

			if (idx == 2)
			{
				colorstring = "[C05906FF]";
			}
			else
			{
				colorstring = "[4C4040FF]";
			}
		}

		// Builds an NGUI color tag, the range and the title, closed by [-]. For MinRank 11 and
		// MaxRank 50 on row 3 this gives [4C4040FF]11~50, then title 112, then [-].
		RankLabel.text = string.Format("{0}{1}~{2}{3}[-]", colorstring, rewarddatainfo.MinRank, rewarddatainfo.MaxRank, titlestring);

		// Slots past Rewards.Count are hidden; RewardCountLabelList needs at least as many entries
		// as there are used slots.
		for (int i = 0; i < RewardTextureList.Count; ++i)
		{
			if (i < rewarddatainfo.Rewards.Count)
			{
				RewardTextureList[i].gameObject.SetActive(true);
				RewardCountLabelList[i].text = string.Format("x{0}", rewarddatainfo.Rewards[i].ItemCnt);
				RewardTextureList[i].mainTexture = SetItem(rewarddatainfo.Rewards[i].ItemType, rewarddatainfo.Rewards[i].ItemIdx, rewarddatainfo.Rewards[i].ItemIcon);
			}
			else
			{
				RewardTextureList[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Picks the table and icon loader by inventory type, adds exactly one name per call and
	/// returns the icon texture; a non-empty itemName replaces the table's icon name.
	/// </summary>
	private Texture SetItem(int itemtype, int itemidx, string itemName = "")
	{
		switch (itemtype)
		{
			case (int)Global.eINVENTORY.SKILLITEM:
			case (int)Global.eINVENTORY.WEAPONITEM:
			case (int)Global.eINVENTORY.ARMORITEM:
				{
					CResAdventureItemInfo adventureiteminfo = TableMGR.Instance.GetResAdventureItemInfoByResIdx(itemidx);
					RewardNameList.Add(StrMGR.Instance.GetString(adventureiteminfo.NameStrIdx));

					return ComUtils.AssetBundles.GetItemIcon<Texture>(string.IsNullOrEmpty(itemName) ? TableMGR.Instance.GetResAdventureItemInfoByResIdx(itemidx).IconSpriteName : itemName);
				}
			case (int)Global.eINVENTORY.COSTUMEITEM:
				{
					CCharCardInfo charcardinfo = TableMGR.Instance.GetCharCardInfoByIdx(itemidx, true);
					CCharInfo charinfo = TableMGR.Instance.GetCharInfoByResIdx(charcardinfo.ResIdx);

					CostumeDataInfo costumedatainfo = TableMGR.Instance.CostumeData.FindFromCostumeIdx(charcardinfo.CostumeIdx);
					string iconname = TableMGR.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumedatainfo.CostumeResIdx, (Global.GradeIdx)costumedatainfo.EquipGrade, costumedatainfo.EquipType, (Global.GradeIdx)charcardinfo.Grade);
					RewardNameList.Add(StrMGR.Instance.GetString(charinfo.CharNameStrIdx));

					return ComUtils.AssetBundles.GetCharacterIcon(string.IsNullOrEmpty(itemName) ? iconname : itemName);
				}
			case (int)Global.eINVENTORY.OOPARTSITEM:
				{
					CCharOopartsInfo oopartsinfo = TableMGR.Instance.GetOopartsInfoByIdx(itemidx, true);
					CCharOopartsResourceInfo oopartsresourceinfo = TableMGR.Instance.GetOopartsResourceInfoByResIdx(oopartsinfo.ResIdx);

					RewardNameList.Add(StrMGR.Instance.GetString(oopartsinfo.NameStrIdx));

					return ComUtils.AssetBundles.GetOpartsIcon<Texture>(string.IsNullOrEmpty(itemName) ? oopartsresourceinfo.IconSpriteName : itemName);
				}
			default:
				{
					// The name comes from GetItemNewInfoByIdx while the icon comes from the
					// resource item table, both keyed by itemidx.
					CResItemInfo iteminfo = TableMGR.Instance.GetResItemInfoByResIdx(itemidx);
					RewardNameList.Add(StrMGR.Instance.GetString(TableMGR.Instance.GetItemNewInfoByIdx(itemidx).NameStrIdx));

					return ComUtils.AssetBundles.GetItemIcon<Texture>(string.IsNullOrEmpty(itemName) ? iteminfo.IconSpriteName : itemName);
				}
		}
	}

	/// <summary>
	/// idx must be below the reward count of the last SetItemDisplay. Reparenting moves the shared
	/// label onto the pressed icon, so SelectVector applies in that icon's space.
	/// </summary>
	public void OnPressItem(int idx)
	{
		SelectRewardItemLabel.text = RewardNameList[idx];
		SelectRewardItemLabel.transform.SetParent(RewardTextureList[idx].transform);
		SelectRewardItemLabel.transform.localPosition = SelectVector;
		SelectRewardItemLabel.gameObject.SetActive(true);
	}

	public void OnReleaseItem()
	{
		SelectRewardItemLabel.gameObject.SetActive(false);
	}
}
