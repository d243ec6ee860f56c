/*
 * Extends the ooparts slot into a tooltip-style detail. Besides the base drawing, it fills in the
 * name, the skill description text and the limited or rental markers. SetPos attaches the tooltip
 * to a target widget on one of four sides. Init returns early when certain table lookups fail, and
 * the fields after that point keep whatever they showed before.
 */
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;

public class ItemUI_OopartsDetail : ItemUI_Ooparts
{
    public UISprite tooltipBG;
    public UILabel nameTxt;
    public UILabel infoTxt;
    public UISprite OopartsType;
    public UILabel RentalLabel;
    public GameObject OverObj;

    public enum POSTYPE
    {
        TOP = 0
        ,BOTTOM
        , RIGHT
        , LEFT
    }

    public override void Init(DataUI_Ooparts data, System.Action<ItemUI_Ooparts> onPressCallback = null, System.Action<ItemUI_Ooparts> onClickCallback = null, System.Action<ItemUI_Ooparts> onReleaseCallback = null, int CharLevel = 0)
    {
        // A null entry or a negative index hides the item and its description and returns before
        // the base Init, so the base's cached data is left untouched.
        if (data == null || data.m_OpartIdx < 0)
        {
            rootObj_Ooparts.SetActive(false);
            infoTxt.gameObject.SetActive(false);
            return;
        }

        rootObj_Ooparts.SetActive(true);
        infoTxt.gameObject.SetActive(true);

        base.gameObject.SetActive(data != null && data.m_OpartIdx > 0);
        base.Init(data, onPressCallback, onClickCallback, onReleaseCallback);

        // The base may turn its empty placeholder on, so it is forced off here after the base has
        // drawn the icon and frame.
        rootObj_Empty.SetActive(false);

        var opartsBasicInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(data.m_OpartIdx);
        if (opartsBasicInfo == null)
            return;

        nameTxt.text = SingletonGO<StrMGR>.Instance.GetString(opartsBasicInfo.NameStrIdx);

        CCharOopartsGrowupInfo oopartsGrowup = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(opartsBasicInfo.grade);
        if (oopartsGrowup == null)
            return;

        // Only skill entries above -1 are looked up. Each one found sets infoTxt to its condition
        // text plus skill text computed from MaxEnhance minus the current level; for example, max
        // 5 and level 2 passes 3.
        infoTxt.text = string.Empty;

        for (int i = 0; i < opartsBasicInfo.Skill.Length; i++)
        {
            if (opartsBasicInfo.Skill[i] > -1)
            {
                CCharOopartsSkillInfo opartsSkillInfo = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(opartsBasicInfo.Skill[i]);
                if (opartsSkillInfo != null)
                    infoTxt.text = string.Format("{0}\n{1}",SingletonGO<StrMGR>.Instance.GetString(opartsSkillInfo.ConditionStrIdx),ComUtils.GetOopartsSkillText(opartsSkillInfo, oopartsGrowup.MaxEnhance - data.m_Level));
            }
        }

        // All markers are hidden first, and then at most one is turned on according to the type.
        // OverObj is touched only when RentalLabel exists.
        if(OopartsType != null)
        {
            OopartsType.gameObject.SetActive(false);
            if (RentalLabel != null)
            {
                RentalLabel.gameObject.SetActive(false);
                OverObj.SetActive(false);
            }

            if(opartsBasicInfo.Type == H_OOPARTS_TYPE.TYPE_LIMIT)
            {
                OopartsType.gameObject.SetActive(true);
            }
            else if (opartsBasicInfo.Type == H_OOPARTS_TYPE.TYPE_RENTAL && RentalLabel != null)
            {
                RentalLabel.gameObject.SetActive(true);
                // A rental item with usage time above zero shows the in-use text. Zero or less
                // shows the expired text together with the overlay.
                if(data.m_UsageLimitTime > 0)
                {
                    RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, (int)EnStr_Res.OOPARTS_DETAIL_TRANING_OOPART);
                    OverObj.SetActive(false);
                }
                else
                {
                    RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, (int)EnStr_Res.OOPARTS_RENT_TIME_OVER);
                    OverObj.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 툴팁의 위치를 정한다 ( 툴팁 기존 기준 Pivot TopLeft > CenterLeft )
    /// </summary>
    public void SetPos(UIWidget tgt, POSTYPE posType)
    {
        // After reparenting under tgt, the offset places the tooltip around the target's center.
        // TOP and BOTTOM shift left by half the target width and up or down by half the summed
        // heights. LEFT shifts left by half the target width plus the full tooltip width, and
        // RIGHT shifts right by half the target width. For example, a 100x40 target, a tooltip
        // height of 60 and TOP give (-50, 50).
        Transform tglocalPos = base.transform;

        float width = 0;
        float height = 0;

        switch (posType)
        {
            case POSTYPE.TOP:
                width = -(tgt.width * 0.5f);
                height = (tgt.height + tooltipBG.height) * 0.5f;
                break;
            case POSTYPE.BOTTOM:
                width = -(tgt.width * 0.5f);
                height = -((tgt.height + tooltipBG.height) * 0.5f);
                break;
            case POSTYPE.LEFT:
                width = -(tgt.width * 0.5f + tooltipBG.width);
                break;
            case POSTYPE.RIGHT:
                width = (tgt.width * 0.5f);
                break;
        }
        tglocalPos.SetParent(tgt.transform);
        // After reparenting, the offset is relative to the target itself.
        tglocalPos.localPosition = new Vector3(width, height, 0);
    }
}
