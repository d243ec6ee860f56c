/*
 * Fills one reward slot from an item type, index and count. The type picks which tables resolve
 * the icon and the name. The name is a GUIDE template filled with the item's name and its grouped
 * count. A lookup that misses leaves that texture or label as it was.
 */
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

public sealed class ItemCommon : MonoBehaviour 
{
	[SerializeField]
	private UITexture itemIcon;

	[SerializeField]
	private UISprite itemSprite;

	[SerializeField]
	private UILabel itemName;

	public void Set(int itemType, int itemIndex, int itemCount)
	{
        // Looked up once for every type. The character and option branches fall back to its
        // ItemVal, and the default branch takes the name from it.
        CItemNewInfo itemNewInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(itemIndex);
        switch(itemType)
        {
            case 1071://캐릭터
                CCharCardInfo CharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(itemIndex, true);
                // If itemIndex is not a card index, the item's ItemVal is tried as the card index.
                if (CharCardInfo == null && itemNewInfo != null)
                {
                    CharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(itemNewInfo.ItemVal, true);
                }

                if(CharCardInfo != null)
                {
                    var item_Costume = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(CharCardInfo.CostumeIdx);
                    if (item_Costume!=null)
                    {
                        // Costume icons are cropped to the right part of the texture: x from 0.38,
                        // width 0.62, full height.
                        itemIcon.uvRect = new Rect(0.38f, 0f, 0.62f, 1);
                        // The icon name depends on the costume's resource, equip grade and equip
                        // type, and on the card grade.
                        string sprName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(item_Costume.CostumeResIdx, (GradeIdx)item_Costume.EquipGrade,item_Costume.EquipType,(GradeIdx)CharCardInfo.Grade); // 금칠/은칠/동칠
                        itemIcon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(sprName);
                    }
                    else
                    {
                        var resItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemIndex);
                        if(resItem != null)
                        {
                            // Without a costume the full texture is shown again, which undoes an
                            // earlier crop.
                            itemIcon.uvRect = new Rect(0f, 0f, 1f, 1f);
                            itemIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture2D>(resItem);
                        }
                    }

                    // The name is written only when the character is found. For example, a count
                    // of 12345 shows as 12,345.
                    CCharInfo character = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharCardInfo.ResIdx);
                    if(character != null)
                    {
                        string charName = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(character.CharNameStrIdx), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharCardInfo.Grade));
                        itemName.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, 37), charName, itemCount.ToString("#,##0"));
                    }
                }

                break;
            case 1081://옵션 취급
                CCharOopartsInfo opartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(itemIndex, true);
                if (opartsInfo == null && itemNewInfo != null)
                {
                    opartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(itemNewInfo.ItemVal, true);
                }

                if (opartsInfo != null)
                {
                    itemIcon.uvRect = new Rect(0f, 0f, 1f, 1f);
                    // Option icons come from the part's own resource, with the general item icon
                    // as the fallback.
                    var resParts = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(opartsInfo.ResIdx);
                    if (resParts != null)
                    {
                        itemIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture2D>(resParts.IconSpriteName);
                    }
                    else
                    {
                        // The option case resets uvRect above, so a pooled slot drops the
                        // character crop.
                        var resItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemIndex);
                        if (resItem != null)
                        {
                            itemIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture2D>(resItem);
                        }
                    }

                    string itemName_Oop = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(opartsInfo.NameStrIdx), SingletonGO<TableMGR>.Instance.OopartsGradeConverter(opartsInfo.grade));
                    // n0 formats the count with the current culture's group separator and no
                    // decimals.
                    itemName.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, 37), itemName_Oop, itemCount.ToString("n0"));
                }
                break;
            // The three adventure types share one path, keyed directly by itemIndex for both the
            // name and the icon.
            case 101:
            case 201:
            case 301:
                CAdventureItemInfo adventureItemInfo = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(itemIndex, true);
                if (adventureItemInfo != null)
                {
                    itemName.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, 37), SingletonGO<StrMGR>.Instance.GetString(adventureItemInfo.NameStrIdx), itemCount.ToString("n0"));
                }

                CResAdventureItemInfo adventureResInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(itemIndex);
                if (adventureResInfo != null)
                {
                    itemIcon.uvRect = new Rect(0f, 0f, 1f, 1f);
                    itemIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(adventureResInfo.IconSpriteName);
                }
                break;
            default:
                // Unlisted types take the icon from the item resource and the name from the item
                // info.
                CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemIndex);
                if (resItemInfo != null)
                {
                    itemIcon.uvRect = new Rect(0f, 0f, 1f, 1f);
                    itemIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture2D>(resItemInfo);
                }

                if (itemNewInfo != null)
                {
                    itemName.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, 37), SingletonGO<StrMGR>.Instance.GetString(itemNewInfo.NameStrIdx), itemCount.ToString("#,##0"));
                }
                break;
        }
	}
}
