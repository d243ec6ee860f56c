/*
 * Shows one choice in a selection box. SetDisplay stores the entry's indices and click callback,
 * resets every optional visual, then fills the name, icon and grade frame from the tables that
 * match ItemType. OnClickSelectItem later passes SelectIdx, ItemType and SelectBG to the stored
 * callback. Before that, it stops when ComUtils.InventoryCheck returns true, and it asks for
 * confirmation when an owned costume's index equals ItemIdx.
 */
using System;

using UnityEngine;

using UnityHelper;

using dalmeTra.BlueMarbleM.Client;

public class UISelectItemDisplayInfo : UIItemDisplayInfo
{
	/// <summary>
	/// Callback set by the owner in SetDisplay; it receives SelectIdx, ItemType and the SelectBG
	/// sprite.
	/// </summary>
	private OnMethod<int, int, UISprite> OnClickMethod;

	public UITexture CharIconTexture;
	public UISprite SelectBG;
	public UISprite OopartGradeSprite;

	public int SelectIdx;
	public int ItemType;
	public int ItemIdx;
	public int ItemCount;

	public void SetDisplay(WebResponseSelectBoxList.SelectItemData itemData, OnMethod<int, int, UISprite> onMethod)
	{
		ItemType = itemData.ItemType;
		SelectIdx = itemData.SelectIdx;
		ItemIdx = itemData.ItemIdx;
		ItemCount = itemData.ItemCount;
		OnClickMethod = onMethod;

		// Starts from the plain item layout so an instance reused for another type keeps no
		// costume or oopart visuals; each case below turns on only what it needs.
		iconTexture.gameObject.SetActive(true);
		CharIconTexture.gameObject.SetActive(false);
		frontGradeSpriteLine.gameObject.SetActive(false);
		gradeSprite.gameObject.SetActive(false);
		OopartGradeSprite.gameObject.SetActive(false);
		
		// The level label is reused for the count, so ItemCount 5 shows x5.
		levelLabel.text = string.Format("x{0}", ItemCount);

		switch (ItemType)
		{
			case (int)Global.eINVENTORY.SKILLITEM:
			case (int)Global.eINVENTORY.WEAPONITEM:
			case (int)Global.eINVENTORY.ARMORITEM:
				{
					CAdventureItemInfo adventureiteminfo = TableMGR.Instance.GetAdventureItemInfoByIdx(ItemIdx , true);
					CResAdventureItemInfo resadventureiteminfo = TableMGR.Instance.GetResAdventureItemInfoByResIdx(ItemIdx);

					nameLabel.text = StrMGR.Instance.GetString(adventureiteminfo.NameStrIdx);

					// With no resource entry, the icon keeps whatever texture it had before.
					if (resadventureiteminfo != null)
					{
						iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resadventureiteminfo.IconSpriteName);
					}
					
					// Weapon, armor and skill items use the oopart background and frame sprites,
					// with the lowercased grade name as suffix.
					gradeSpriteBg.spriteName = "img_ooparts_back_" + TableMGR.Instance.CharacterGradeConverter(adventureiteminfo.Grade).ToLower();
					gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + TableMGR.Instance.CharacterGradeConverter(adventureiteminfo.Grade).ToLower();

					break;
				}
			case (int)Global.eINVENTORY.COSTUMEITEM:
				{
					// Costumes use the character icon texture and the grade badge in place of the
					// item icon.
					iconTexture.gameObject.SetActive(false);
					CharIconTexture.gameObject.SetActive(true);
					gradeSprite.gameObject.SetActive(true);
					frontGradeSpriteLine.gameObject.SetActive(true);

					CCharCardInfo charcardinfo = TableMGR.Instance.GetCharCardInfoByIdx(ItemIdx, true);
					CCharInfo charinfo = TableMGR.Instance.GetCharInfoByResIdx(charcardinfo.ResIdx);
					CostumeDataInfo costumedatainfo = TableMGR.Instance.CostumeData.FindFromCostumeIdx(charcardinfo.CostumeIdx);

					if (costumedatainfo != null)
					{
						string iconname = TableMGR.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumedatainfo.CostumeResIdx, (Global.GradeIdx)costumedatainfo.EquipGrade, costumedatainfo.EquipType, (Global.GradeIdx)charcardinfo.Grade);
						CharIconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconname);
					}

					nameLabel.text = StrMGR.Instance.GetString(charinfo.CharNameStrIdx);

					string gradetext = TableMGR.Instance.CharacterGradeConverter(charcardinfo.Grade).ToLower();

					gradeSprite.spriteName = string.Format("{0}{1}", "grade_", gradetext);
					gradeSpriteBg.spriteName = string.Format("{0}{1}", "img_character_bg_grade_", gradetext);
					gradeSpriteLine.spriteName = string.Format("{0}{1}", "img_character_frame_grade_", gradetext);
					// Appends 2 to the frame sprite name set just above, so this line must come
					// after that assignment.
					frontGradeSpriteLine.spriteName = string.Format("{0}2", gradeSpriteLine.spriteName);

					break;
				}
			case (int)Global.eINVENTORY.OOPARTSITEM:
				{
					OopartGradeSprite.gameObject.SetActive(true);

					CCharOopartsInfo oopartsinfo = TableMGR.Instance.GetOopartsInfoByIdx(ItemIdx , true);
					CCharOopartsResourceInfo oopartsresourceinfo = TableMGR.Instance.GetOopartsResourceInfoByResIdx(oopartsinfo.ResIdx);

					nameLabel.text = StrMGR.Instance.GetString(oopartsinfo.NameStrIdx);

					gradeSpriteBg.spriteName = "img_ooparts_back_" + TableMGR.Instance.CharacterGradeConverter(oopartsinfo.grade).ToLower();
					gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" +TableMGR.Instance.CharacterGradeConverter(oopartsinfo.grade).ToLower();
					OopartGradeSprite.spriteName = "oopart_grade_" + TableMGR.Instance.CharacterGradeConverter(oopartsinfo.grade).ToLower();
					
					iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsresourceinfo.IconSpriteName);

					break;
				}
			case (int)Global.eINVENTORY.DECO:
				{
					gradeSpriteBg.spriteName = "img_item_bg";
					gradeSpriteLine.spriteName = "img_item_frame";

					CostumeDataInfo decoinfo = TableMGR.Instance.CostumeData.FindFromCostumeIdx(ItemIdx);
					// An unknown decoration keeps the name and icon from any earlier display; only
					// the plain background and frame are set.
					if (decoinfo == null)
					{
						return;
					}

					ResCostumeDataInfo rescostuemdatainfo = TableMGR.Instance.ResCostumeData.FindFromResCostumeIdx(decoinfo.CostumeResIdx);

					nameLabel.text = StrMGR.Instance.GetString(decoinfo.NameStrIdx);
					iconTexture.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(rescostuemdatainfo.IconFileName);

					break;
				}
			default:
				{
					gradeSpriteBg.spriteName = "img_item_bg";
					gradeSpriteLine.spriteName = "img_item_frame";

					CResItemInfo itemInfo = TableMGR.Instance.GetResItemInfoByResIdx(ItemIdx);

					nameLabel.text = StrMGR.Instance.GetString(itemInfo.NameStrIdx);
					iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(itemInfo.IconSpriteName);
					break;
				}
		}
	}

	/// <summary>
	/// A true result from ComUtils.InventoryCheck drops the click without calling back.
	/// </summary>
	public void OnClickSelectItem()
	{
		//인벤토리 체크
		if (ComUtils.InventoryCheck(ItemType, ItemCount))
		{
			return;
		}

		// Compares each owned costume's CostumeIdx with ItemIdx for any ItemType; the first match
		// opens the popup and ends the method.
		for (int i = 0; i < SingletonGO<UserAccount>.Instance.UserCostumeList.Count; ++i)
		{
			if (SingletonGO<UserAccount>.Instance.UserCostumeList[i].CostumeIdx == ItemIdx)
			{
				// Only the OK choice passes the selection on; the cancel choice closes with no
				// action.
				UI_CommonPopup.DelOk Okdelegate = delegate ()
				{
					if (OnClickMethod != null)
					{
						OnClickMethod.Invoke(SelectIdx, ItemType, SelectBG);
					}
				};

				UI_CommonPopup.DelCancel Canceldelegate = delegate ()
				{
					
				};

				SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, "_이미 동일한 코스튬을 보유하고 있습니다 \n 동일한 코스튬을 획득시 골드로 대체됩니다.", Okdelegate, Canceldelegate, null, null, null, "_선택상품받기", "다음에받기");

				return;
			}
		}

		if (OnClickMethod != null)
		{
			OnClickMethod.Invoke(SelectIdx, ItemType, SelectBG);
		}
	}
}
