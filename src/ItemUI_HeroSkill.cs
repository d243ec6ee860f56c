/*
 * Draws one hero skill slot of a character card and passes press, click and release events to the
 * callbacks given to Init. Init looks up the hero index in the table manager. If a hero is found,
 * the slot shows its skill icon, star sprite and level. If not, the slot shows either a lock label
 * with the unlock grade and level, or a plus icon, chosen by comparing the slot's open type with
 * the given character level. Null data clears the slot to its empty root. Callbacks are replaced
 * on every Init call, even when the visuals are left as they are.
 */
using System;

using UnityEngine;

public class ItemUI_HeroSkill : MonoBehaviour
{
    private const string BG_NORMAL = "img_character_heroskill_empty";
    private const string BG_NOHERO = "img_character_heroskill_lock";

    public UISprite     bg;
    public GameObject   rootObj_Hero;
    public UITexture    icon_Hero;
    public UISprite     stars;
    public UILabel      level;


    public GameObject   rootObj_Empty;
    public UILabel      icon_Lock;
    public UISprite     icon_Plus;


    public DataUI_HeroSkill     data;
    Action<ItemUI_HeroSkill>    onPressCallback;
    Action<ItemUI_HeroSkill>    onClickCallback;
    Action<ItemUI_HeroSkill>    onReleaseCallback;

    // heroskill을 선택할때에는 읽기 전용이기 때문에, 슬롯 오픈 정보에 관련한 텍스트는 전달받는 charCardLevel로 UI 출력

    public virtual void Init(DataUI_HeroSkill data, Action<ItemUI_HeroSkill> onPressCallback = null, Action<ItemUI_HeroSkill> onClickCallback = null, Action<ItemUI_HeroSkill> onReleaseCallback = null, int charCardLevel = 0)
    {
        this.onPressCallback    =   onPressCallback;
        this.onClickCallback    =   onClickCallback;
        this.onReleaseCallback  =   onReleaseCallback;

        if (data != null)
        {
            // The slot redraws only when there was no previous data or the hero index changed. A
            // repeat call with the same index keeps the old visuals and ignores a new
            // charCardLevel. This includes two empty slots that hold the same index.
            if (this.data == null || (this.data.m_HeroIdx != data.m_HeroIdx))
            {
                this.data   =   data;

                int         heroIdx         =   data.m_HeroIdx;
                CCharHeroInfo       heroInfo    =   SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx, true);
                // A hero index that resolves to no table entry, such as -1, takes the empty-slot
                // branch.
                if (heroInfo != null)
                {
                    CResCharHeroInfo    heroRes     =   SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(heroInfo.charResIdx);

                    icon_Hero.mainTexture = heroRes != null ? ComUtils.AssetBundles.GetSkillIcon<Texture>(heroRes.SkillIconSpriteName + "_n") : null;
                    stars.spriteName = (stars != null) ? "img_heroskill_star_" + heroInfo.Stars : string.Empty;
                    level.text = string.Format("Lv.{0}", data.m_HeroLevel);
                }
                else
                {
                    // heroSkill 슬롯에 대한 해금 조건이 미달성이면 자물쇠 UI
                    // 그것이 아니라면 플러스 UI

                    int rock_level = data.m_SlotOpenType;
                    // The slot is locked when the open type is -1 or above the card level. For
                    // example, open type 10 with charCardLevel 5 shows the lock, and open type 5
                    // with level 5 shows the plus.
                    if (rock_level == -1 || rock_level > charCardLevel)
                    {
                        if(icon_Plus != null)
                            icon_Plus.gameObject.SetActive(false);
                        if(icon_Lock != null)
                            icon_Lock.gameObject.SetActive(true);

                        // 캐릭터 Grade 구하기
                        string grade = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 137), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(data.m_SlotIdx + 2));

                        // 레벨 정보 구하기
                        int lv = 0;
                        // Slots 1, 2 and 3 map to levels 1, 15 and 25, and any other slot index
                        // leaves 0.
                        switch(data.m_SlotIdx)
                        {
                            case 1: lv = 1; break;
                            case 2: lv = 15; break;
                            case 3: lv = 25; break;
                        }
                        string level = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), lv);

                        // 두가지 정보 출력하게 됨.
                        if(icon_Lock != null)
                            icon_Lock.text = string.Format("{0}\n{1}", grade, level);
                    }
                    else
                    {
                        // heroSkill 슬롯이 개방되었으면 플러스 UI
                        if(icon_Plus != null)
                            icon_Plus.gameObject.SetActive(true);
                        if(icon_Lock != null)
                            icon_Lock.gameObject.SetActive(false);
                    }
                        
                    icon_Hero.mainTexture   =   null;
                    stars.spriteName        =   string.Empty;
                }

                // The hero root and the empty root are always opposites here, and the background
                // sprite follows the same test.
                rootObj_Hero.SetActive(heroInfo != null);

                if (rootObj_Empty != null)
                    rootObj_Empty.SetActive(heroInfo == null);

                if (bg != null)
                    bg.spriteName = heroInfo != null ? BG_NORMAL : BG_NOHERO;
            }
        }
        else
        {
            // The null branch leaves bg, the lock label and the plus icon as the last drawn slot
            // set them.
            this.data   =   null;
            icon_Hero.mainTexture   =   null;
            stars.spriteName        =   string.Empty;

            rootObj_Hero.SetActive(false);

            if (rootObj_Empty != null)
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
