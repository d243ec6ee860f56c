/*
 * Fills a popup's title and detail labels with the strings referenced by a block event's table
 * entry, found by event index.
 */
using UnityEngine;

public sealed class UI_BlockEventInfoPopup : ViewController
{
    #region Variables

    [SerializeField]
    private UILabel eventName;
    [SerializeField]
    private UILabel eventDetail;

    #endregion

    public void Init(int eventId)
    {
        var evtInfo = SingletonGO<TableMGR>.Instance.GetBlockEventInfoByIdx(eventId);
        var strTitle = SingletonGO<StrMGR>.Instance.GetString(evtInfo.EventStrIdx);
        // The detail label gets the event's short string rather than a full description.
        var strDetail = SingletonGO<StrMGR>.Instance.GetString(evtInfo.EventShortStrIdx);

        eventName.text = strTitle;
        eventDetail.text = strDetail;
    }
}
