/*
 * Shows a two-mode select-or-cancel popup and, on cancel, sends the matching select-target packet
 * and returns the popup to the pool. Init must run first: it stores the mode, reads the block type
 * under the player for mode 0, and then fills every label and the icon. Title, icon and detail
 * come either from fixed string-table entries chosen by mode and block type, or from the block
 * event table when AppMGR's PvPSelectEventIdx is non-zero. Cancel is reached by click, by the back
 * key or by auto-play, and each path runs the same OnClickCancel.
 */
using UnityEngine;
using UnityHelper;

public sealed class GameUI_SelectCancelPopup : GameUIPopupWithAuto {

    public UILabel	Title;
    public UILabel	Text;
    public UILabel	Detail;
    public UITexture	Icon;
    public UILabel	Cancel;

    /// <summary>
    /// Mode set by Init and read by every Get* method and by OnClickCancel; only 0 and 1 are
    /// handled, so any other value leaves the texts empty and cancel only recycles the popup.
    /// </summary>
    int				Type;
    /// <summary>
    /// Written only in mode 0 when the player stands on a block; otherwise it keeps whatever an
    /// earlier Init on this pooled object left, or 0.
    /// </summary>
    int				BlockType;

    public void Init(CPlayer player, int _type)
    {
        Type = _type;

        // Only mode 0 depends on the player's current block; a null block leaves BlockType
        // unchanged.
        if (Type == 0)
        {
            CBlock block = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(player);
            if (block != null)
            {
                BlockInfo info = block.GetBaseInfo();
                BlockType = info.Type;
            }
        }

        // The getters read Type and BlockType, so they must run after both are assigned above.
        Title.text = GetTitle();
        Text.text = GetText();
        Icon.mainTexture = GetIcon();
        Detail.text = GetDetail();

        // Maps with a MapSize of 7 or less shrink the popup to 70% of its size.
        if( SingletonGO<AppMGR>.Instance.SettingInfo.MapSize <= 7 )
        {
            gameObject.transform.SetLocalScale(Vector3.one * 0.7f);
        }
        AllowBackKey = true;
    }

    string GetTitle()
    {
        string result = string.Empty;

        int EventIdx = SingletonGO<AppMGR>.Instance.PvPSelectEventIdx;
        // With no PvP select event (0), the title comes from fixed string entries; only space-trip
        // and hot-air-balloon blocks get one, so any other block type gives an empty title.
        if (EventIdx == 0)
        {
            if (Type == 0)
            {
                switch (BlockType)
                {
                    case H_BLOCK.TYPE_SPACETRIP:	result = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 56);		break;
                    case H_BLOCK.TYPE_HOTAIRBALLOON:	result = SingletonGO<StrMGR>.Instance.GetString(Category.BLOCK, 77);		break;
                }
            }
            else if (Type == 1)
            {
                result = string.Empty;
            }

        }
        else
        {
            // Otherwise the event table supplies the title string; a missing entry leaves it
            // empty.
            CBlockEventInfo info = SingletonGO<TableMGR>.Instance.GetBlockEventInfoByIdx(EventIdx);
            if (info != null)
            {
                result = SingletonGO<StrMGR>.Instance.GetString(info.EventStrIdx);
            }
        }

        return result;
    }

    string GetText()
    {
        string result = string.Empty;

        // Text depends only on the mode, not on any event.
        if (Type == 0)
        {
            result = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 82);
        }
        else if (Type == 1)
        {
            result = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 83);
        }


        return result;
    }

    Texture2D GetIcon()
    {
        Texture2D icon = null;

        int EventIdx = SingletonGO<AppMGR>.Instance.PvPSelectEventIdx;
        if (EventIdx == 0)
        {
            if (Type == 0)
            {
                switch (BlockType)
                {
                    case H_BLOCK.TYPE_SPACETRIP:	icon = ComUtils.AssetBundles.GetEventIcon<Texture2D>("icon_spacetravel");		break;
                    case H_BLOCK.TYPE_HOTAIRBALLOON:	icon = ComUtils.AssetBundles.GetEventIcon<Texture2D>("icon_balloontravel");		break;
                }
            }
        }
        else
        {
            // An event with no table entry leaves the icon null.
            CResBlockEventInfo info = SingletonGO<TableMGR>.Instance.GetResBlockEventByIdx(EventIdx);
            if (info != null)
            {
                icon = ComUtils.AssetBundles.GetEventIcon<Texture2D>(info.EventIcon);
            }
        }

        return icon;
    }

    string GetDetail()
    {
        string result = string.Empty;

        int EventIdx = SingletonGO<AppMGR>.Instance.PvPSelectEventIdx;
        if (EventIdx == 0)
        {
            if (Type == 0)
            {

                // The cost line appears only when SpaceTrip_Cost is positive; the cost fills {0}
                // of the format string.
                if( SingletonGO<AppMGR>.Instance.SettingInfo.SpaceTrip_Cost > 0)
                {
                    result = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 57),
                            SingletonGO<AppMGR>.Instance.SettingInfo.SpaceTrip_Cost);
                }
                else
                {
                    result = string.Empty;
                }
            }
            else if (Type == 1)
            {
                result = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 82);
            }

        }
        else
        {
            CBlockEventInfo info = SingletonGO<TableMGR>.Instance.GetBlockEventInfoByIdx(EventIdx);
            if (info != null)
            {
                // The event's description format takes three arguments, so Aparam must hold at
                // least three entries.
                result = string.Format(SingletonGO<StrMGR>.Instance.GetString(info.EventDeStrIdx),
                        info.Aparam[0], info.Aparam[1], info.Aparam[2]);
            }
        }

        return result;
    }

    /// <summary>
    /// Auto-play always takes the cancel path.
    /// </summary>
    protected override void OnPlayAuto()
    {
        OnClickCancel();
    }

    public void OnClickCancel()
    {
        // Mode 0 first ends the land selection; both modes then send -99 as the target, with the
        // mode as the first argument.
        if (Type == 0)
        {
            SingletonGO<LandMGR>.Instance.SetForSelectEnd();

            PacketSend.SelectTarget(0, -99);
        }
        else if (Type == 1)
        {
            PacketSend.SelectTarget(1, -99);
        }

        // The popup is pooled rather than destroyed, which is why Init must reset every label on
        // reuse.
        InGamePoolManager.Recycle( gameObject );
    }

    /// <summary>
    /// The back key behaves exactly like pressing cancel.
    /// </summary>
    protected override void BackButton()
    {
        OnClickCancel();
    }
}
