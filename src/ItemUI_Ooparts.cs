/*
 * Draws one ooparts slot in one of two ways. A filled item gets a grade-based background, frame,
 * grade icon, enhance level and icon texture, all looked up from the table manager. An empty slot
 * shows as locked or open depending on the character level. Init redraws only when the item index
 * changes, and it stores press, click and release callbacks that the three On...Item handlers
 * forward with this slot as the argument.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ItemUI_Ooparts : MonoBehaviour
{
    public UISprite bg_Outline;
    public GameObject rootObj_Ooparts;
    public UISprite bg_Grade;
    public UISprite icon_grade;
    public UITexture icon_Ooparts;
    public GameObject rootObj_Empty;
    public UILabel icon_Lock;
    public UISprite icon_Plus;
    public UILabel level;

    /// <summary>
    /// Holds the last data drawn; Init compares its m_OpartIdx with the incoming data to decide
    /// whether to redraw.
    /// </summary>
    public DataUI_Ooparts data;
    private Action<ItemUI_Ooparts> onPressCallback;
    private Action<ItemUI_Ooparts> onClickCallback;
    private Action<ItemUI_Ooparts> onReleaseCallback;

    /// <summary>
    /// The callbacks are replaced on every call, even when the redraw is skipped, and calling with
    /// none clears them.
    /// </summary>
    public virtual void Init(DataUI_Ooparts data, Action<ItemUI_Ooparts> onPressCallback = null, Action<ItemUI_Ooparts> onClickCallback = null, Action<ItemUI_Ooparts> onReleaseCallback = null,int CharLevel = 0)
    {
        this.onPressCallback = onPressCallback;
        this.onClickCallback = onClickCallback;
        this.onReleaseCallback = onReleaseCallback;

        if (data != null)
        {
            // Redraws only when nothing was drawn yet or the item index differs. A call with the
            // same index but a different m_Level or slot state leaves the visuals as they were.
            if (this.data == null || this.data.m_OpartIdx != data.m_OpartIdx)
            {
                icon_Ooparts.mainTexture = null;

                this.data = data;

                int opartsSlotIdx = data.m_OpartIdx;

                var opartsBasicInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartsSlotIdx);
                if (opartsBasicInfo != null)
                {
                    // The grade number is converted to text and lowercased, giving one suffix
                    // shared by the three sprite names below.
                    string grade = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsBasicInfo.grade).ToLower();
                    
                    bg_Grade.spriteName = string.Format("img_ooparts_back_{0}", grade);
                    bg_Outline.spriteName = string.Format("img_ooparts_frame_grade_{0}", grade);
                    icon_grade.spriteName = string.Format("oopart_grade_{0}", grade);

                    if (level != null)
                        level.text = (data.m_Level > 0) ? "+" + data.m_Level.ToString() : string.Empty;

                    CCharOopartsGrowupInfo oopartsGrowup = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(opartsBasicInfo.grade);
                    if (oopartsGrowup != null && level != null)
                    {
                        // At or above the grade's MaxEnhance, the level label takes the grade
                        // color. For example, with MaxEnhance 5, level 5 gets the grade color and
                        // level 4 gets white.
                        if (oopartsGrowup.MaxEnhance <= data.m_Level)
                            level.color = ComUtils.OopartsGradeColorConverter(opartsBasicInfo.grade);
                        else
                            level.color = Color.white;
                    }
                    var opartsResource = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(opartsBasicInfo.ResIdx);
                    icon_Ooparts.mainTexture = (opartsResource != null) ? ComUtils.AssetBundles.GetOpartsIcon<Texture>(opartsResource.IconSpriteName) : null;
                }
                else
                {
                    // No table entry means an empty slot. An m_SlotOpenType of -1, or one above
                    // CharLevel, locks the slot; otherwise the plus icon shows. With CharLevel 10,
                    // open type 15 locks and open type 10 opens.
                    var _slotOpenType = data.m_SlotOpenType;
                    if(_slotOpenType == -1 || _slotOpenType > CharLevel)
                    {
                        icon_Plus.gameObject.SetActive(false);
                        icon_Lock.gameObject.SetActive(true);
                        // The lock text has two lines. The first is the slot-lock string formatted
                        // with the grade text of m_SlotIdx + 1, and the second is a level string
                        // formatted with m_SlotIdx * 5. Slot index 2 gives the grade text for 3
                        // and level 10.
                        string _name = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, (int)EnStr_ETC.STRIDX_SLOT_LOCK)
                            ,SingletonGO<TableMGR>.Instance.CharacterGradeConverter(data.m_SlotIdx + 1));
                        string _level = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, (int)EnStr_ETC.STRIDX_SLOT_LOCK_LV), data.m_SlotIdx*5);
                        icon_Lock.text = string.Format("{0}\n{1}", _name,_level);
                    }
                    else if(_slotOpenType <= CharLevel)
                    {
                        icon_Plus.gameObject.SetActive(true);
                        icon_Lock.gameObject.SetActive(false);
                    }
                    icon_Ooparts.mainTexture = null;
                    bg_Grade.spriteName = string.Empty;
                    bg_Outline.spriteName = "img_item_frame";
                    icon_grade.spriteName = string.Empty;
                }

                // The filled and empty roots are toggled as a pair, so exactly one of them shows.
                rootObj_Ooparts.SetActive(opartsBasicInfo != null);
                rootObj_Empty.SetActive(opartsBasicInfo == null);
            }
        }
        else
        {
            // Null data resets the slot to the plain empty frame and forgets the cached item, so
            // the next non-null call always redraws.
            this.data = null;
            icon_Ooparts.mainTexture = null;
            bg_Grade.spriteName = string.Empty;
            bg_Outline.spriteName = "img_item_frame";
            icon_grade.spriteName = string.Empty;

            rootObj_Ooparts.SetActive(false);
            rootObj_Empty.SetActive(true);
        }
    }

    public void OnPressItem()
    {
        if (onPressCallback != null)
            onPressCallback(this);
    }

    public void OnClickItem()
    {
        if (onClickCallback != null)
            onClickCallback(this);
    }

    public void OnReleaseItem()
    {
        if (onReleaseCallback != null)
            onReleaseCallback(this);
    }
}
