/*
 * Runs the popup that shows the cost and result of enlarging either the character card inventory
 * or the oopart inventory, and sends that upgrade request to the server. SetPopUpInfoDisplay must
 * be called first. It stores the toggle type, the slot counts and the item cost in fields, and
 * InventoryPlus and DestroyContents read them later. InventoryPlus either redirects the player
 * when Seed is too low or locks input and sends the request for the chosen type. SlotPlusCallBack
 * unlocks input and, on success, sets Success and closes the popup. DestroyContents then uses
 * Success to choose the result that the opener receives.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;

public sealed class UIPopupInventoryPlus : UIItemDisplayInfo
{
    public List<UILabel> LabelList;

    private int m_UseItemCount = 0;
    private int m_ToggleType = 0;

    /// <summary>
    /// Slot counts for the current step and the one after it. They are filled by
    /// SetPopUpInfoDisplay and shown again in the success toast when the popup closes.
    /// </summary>
    private int CurSlot;
    private int NextSlot;
    private bool Success = false;

    public UIPopupInventoryPlus()
    {

    }

    private void Start()
    {
        // Places the lobby top menu 2 depth units below the second-to-last entry in m_ActiveList,
        // or below this popup's own panel when there is no usable entry. With Count 4 it uses
        // index 2. Because of the > 0 test, a list of two or fewer entries always falls back to
        // this panel.
        List<ViewController> Active_List = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList;
        var NextTopList = Active_List.Count - 2;
        if (NextTopList > 0 && Active_List[NextTopList] != null)
        {
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(Active_List[NextTopList].GetComponent<UIPanel>().depth - 2);
        }
        else
        {
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(GetComponent<UIPanel>().depth - 2);
        }
    }

    public override void OnResume()
    {
        // Same depth calculation as Start, repeated so the top menu ends up under the right panel
        // again when this view becomes active.
        List<ViewController> Active_List = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList;
        var NextTopList = Active_List.Count - 2;
        if (NextTopList > 0 && Active_List[NextTopList] != null)
        {
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(Active_List[NextTopList].GetComponent<UIPanel>().depth - 2);
        }
        else
        {
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(GetComponent<UIPanel>().depth - 2);
        }
    }

    public override void DestroyContents()
    {
        // Success is set only in SlotPlusCallBack after a successful response. Closing the popup
        // any other way produces the cancel result.
        if (Success == true)
        {
            // A result without "return_cancel" is what the opener reads as the bag grown.
            IntentReturn = new Dictionary<string, object>();
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1003), CurSlot, NextSlot), 0, Global.ToastType.toast_default, 1);
        }
        else
        {
            Dictionary<string, object> Result = new Dictionary<string, object>();
            Result.Add("return_cancel", true);
            IntentReturn = Result;
        }
    }

    public void SetPopUpInfoDisplay(int ToggleType)
    {
        int CurStep = 0;
        int NextStep = 0;
        // The cost is reset here so a toggle value other than 1 or 2 leaves it at 0. Such a value
        // also leaves CurStep and NextStep at 0, so the maxed-out layout below is shown. CurSlot
        // and NextSlot keep whatever values they had before.
        m_UseItemCount = 0;

        nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 595);
        m_ToggleType = ToggleType;
        switch (m_ToggleType)
        {
            case 1:
                LabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 447);
                List<InventoryInfo> NeedCharCard = SingletonGO<TableMGR>.Instance.CharCardInventoryInfoData.GetInfoList();

                CurStep = SingletonGO<UserAccount>.Instance.UserInfo.CharInvenLv;
                // NextStep becomes the Step of the entry just before the first entry that is off
                // for the current service target. If no entry is off, or the very first one is,
                // NextStep stays 0.
                for (var i = 0; i < NeedCharCard.Count; i++)
                {
                    var NextCharInfo = NeedCharCard[i];
                    if (NextCharInfo == null)
                    {
                        continue;
                    }
                    if (NextCharInfo.GetOnOff(AppSettings.Instance.ServiceTarget) == false)
                    {
                        if (i > 0)
                        {
                            var PreCharInfo = NeedCharCard[i - 1];
                            NextStep = PreCharInfo.Step;
                        }
                        break;
                    }
                }

                // Slot counts and the cost are read for CurStep and CurStep + 1 whether or not a
                // further step exists. The labels show them only when CurStep < NextStep.
                CurSlot = SingletonGO<TableMGR>.Instance.CharCardInventoryInfoData.GetSlotCountByStep(CurStep);
                NextSlot = SingletonGO<TableMGR>.Instance.CharCardInventoryInfoData.GetSlotCountByStep(CurStep + 1);
                m_UseItemCount = SingletonGO<TableMGR>.Instance.CharCardInventoryInfoData.GetItemCountByStep(CurStep + 1);

                break;
            case 2:
                LabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 448);
                List<InventoryInfo> NeedOopart = SingletonGO<TableMGR>.Instance.OopartsInventoryInfoData.GetInfoList();

                CurStep = SingletonGO<UserAccount>.Instance.UserInfo.OpartInvenLv;
                for (var i = 0; i < NeedOopart.Count; i++)
                {
                    var NextOopartInfo = NeedOopart[i];
                    if (NextOopartInfo == null)
                    {
                        continue;
                    }
                    if (NextOopartInfo.GetOnOff(AppSettings.Instance.ServiceTarget) == false)
                    {
                        if (i > 0)
                        {
                            var NeedOopartInfo = NeedOopart[i - 1];
                            NextStep = NeedOopartInfo.Step;
                        }
                        break;
                    }
                }

                CurSlot = SingletonGO<TableMGR>.Instance.OopartsInventoryInfoData.GetSlotCountByStep(CurStep);
                NextSlot = SingletonGO<TableMGR>.Instance.OopartsInventoryInfoData.GetSlotCountByStep(CurStep + 1);
                m_UseItemCount = SingletonGO<TableMGR>.Instance.OopartsInventoryInfoData.GetItemCountByStep(CurStep + 1);

                break;
        }

        // Example: CurStep 2 and NextStep 5 take the upgradable layout, which fills LabelList[1]
        // to [5], so the list needs at least six labels. CurStep 5 and NextStep 5 fall to the else
        // branch.
        if (CurStep < NextStep)
        {
            LabelList[1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 449), CurStep, NextStep);
            LabelList[2].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 450), CurSlot.ToString());
            LabelList[3].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 450), NextSlot.ToString());
            LabelList[4].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 451);
            LabelList[5].text = m_UseItemCount.ToString();
        }
        else
        {
            // Maxed-out layout: every label but the first is hidden, the trigger and the Adventure
            // object are hidden, the effect object is shown, and the first label is moved to the
            // panel origin to carry the single message.
            for (var i = 1; i < LabelList.Count; i++)
            {
                LabelList[i].gameObject.SetActive(false);
            }
            uiEventTrigger.gameObject.SetActive(false);
            Adventure.gameObject.SetActive(false);
            FXHaveObj.SetActive(true);
            LabelList[0].transform.localPosition = UnityEngine.Vector3.zero;
            LabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 147);
        }
    }

    public void InventoryPlus()
    {
        // The required count is compared with Seed. If it is larger, no request is sent, and the
        // popup's OK button jumps to shortcut 9.
        if (m_UseItemCount > SingletonGO<UserAccount>.Instance.UserInfo.Seed)
        {
            UI_CommonPopup.DelOk Okcallback = () =>
            {
                ComUtils.ShortCut.MoveShortCut(9);
            };
            UI_CommonPopup.DelCancel Cancelcallback = () =>
            {
            };

            string subStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57);
            UI_CommonPopup PopupWindow = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, subStr, Okcallback, Cancelcallback);

            // Puts the top menu 2 depth units below the popup that was just created.
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(PopupWindow.GetComponent<UIPanel>().depth - 2);
        }
        else
        {
            // A toggle type other than 1 or 2 does nothing here.
            switch (m_ToggleType)
            {
                case 1:
                    CharacterInventoryPlus();
                    break;
                case 2:
                    OopartsInventoryPlus();
                    break;
            }
        }
    }

    void CharacterInventoryPlus()
    {
        // Blocks all NGUI input and back-key handling until SlotPlusCallBack runs, so the request
        // cannot be sent twice while it is in flight.
        UICamera.ignoreAllEvents = true;
        AllowBackKey = false;
        WebRequest.CharInventoryPlus(new UnityEngine.Events.UnityAction<WebResponse.ResponseData>(SlotPlusCallBack));
    }

    void OopartsInventoryPlus()
    {
        UICamera.ignoreAllEvents = true;
        AllowBackKey = false;
        WebRequest.OopartInventoryPlus(new UnityEngine.Events.UnityAction<WebResponse.ResponseData>(SlotPlusCallBack));
    }

    void SlotPlusCallBack(WebResponse.ResponseData response)
    {
        // Input is restored before the result is checked. On a failed response the popup stays
        // open and Success stays false.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        if (response.Success)
        {
            WebResponseUserInfo.Set(response);

            Success = true;
            // AllowBackKey was already set back to true, so this call passes the guard in
            // BackButton and closes the popup.
            BackButton();
        }
    }

    protected override void BackButton()
    {
        // Back presses are ignored while a slot request is pending.
        if (AllowBackKey == true)
        {
            base.BackButton();
        }
    }
}
