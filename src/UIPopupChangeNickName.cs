/*
 * Runs the nickname change popup: it shows the current name and the price, checks what the player
 * enters, and sends the change request. SetParentView must run first, because it stores the parent
 * view and the price that the later steps use. OnClickChangeNickName either offers a shortcut when
 * the player lacks currency or sends the request. The reply updates the user account and the
 * lobby, then closes both this popup and its parent. While the request is in flight, all touch
 * input and the back key are blocked.
 */
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

public sealed class UIPopupChangeNickName : UIItemDisplayInfo
{
    public UILabel BuyLabel;
    public UIInput NickNameInput;

    private ViewController ParentView;
    private int UseItemCnt;

    /// <summary>
    /// The price comes from the product 93000 row. A nickNamechange of 0 marks the first change,
    /// which is shown as free with a green button and LimitLabel visible. Any other value shows the
    /// row's UseItemCnt, formatted with commas.
    /// </summary>
    public void SetParentView(ViewController parentView)
    {
        ParentView = parentView;

        RootPanel.useSortingOrder = true;
        levelLabel.text = SingletonGO<UserAccount>.Instance.UserInfo.NickName;

        var ChangeData = SingletonGO<TableMGR>.Instance.EtcProductData.FindFromProductIdx(93000);
        UseItemCnt = ChangeData.UseItemCnt;

        if (0 == SingletonGO<UserAccount>.Instance.UserInfo.nickNamechange)
        {
            wearLabel.text = ComUtils.GetComma(0);
            gradeSpriteLine.gameObject.SetActive(false);
            BuyLabel.gameObject.SetActive(false);
            LimitLabel.gameObject.SetActive(true);
            gradeSprite.spriteName = "btn_basic_green";
        }
        else
        {
            wearLabel.text = ComUtils.GetComma(UseItemCnt);
        }
        
        // The currency icon is gold for item 100002 and gem for item 100001. For any other item
        // the sprite is left unchanged.
        if (ChangeData.UseItemIdx == 100002)
        {
            wearSprite.spriteName = "icon_gold";
            wearSprite.gameObject.SetActive(true);
        }
        else if (ChangeData.UseItemIdx == 100001)
        {
            wearSprite.spriteName = "icon_gem";
            wearSprite.gameObject.SetActive(true);
        }
    }

    public void OnClickChangeNickName()
    {
        // After the first change, a player whose Seed is below UseItemCnt gets a confirm popup
        // instead of a request. OK jumps to shortcut 9 and Cancel does nothing. The popup uses
        // sorting order so that it draws over this one.
        if (1 == SingletonGO<UserAccount>.Instance.UserInfo.nickNamechange && UseItemCnt > SingletonGO<UserAccount>.Instance.UserInfo.Seed)
        {
            var Ok = new UI_CommonPopup.DelOk(() =>
                {
                    ComUtils.ShortCut.MoveShortCut(9);
                }
            );
            var Cancel = new UI_CommonPopup.DelCancel(() =>
                {
                    //NoAction
                }
            );
            var strMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57);

            var popup = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, strMessage, Ok, Cancel, null, null, null, string.Empty, string.Empty);
            popup.m_RootPanel.useSortingOrder = true;
        }
        else
        {
            // The request is sent only when FindFromBanWord returns true for the typed text.
            // Otherwise chat string 39 is shown as a toast and nothing is sent.
            if (SingletonGO<TableMGR>.Instance.BannedWordsData.FindFromBanWord(NickNameInput.value))
            {
                // Input stays blocked until NickNameChangeResponse clears both flags, which stops
                // the request from being sent twice.
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                WebRequest.NickNameChange(NickNameInput.value, NickNameChangeResponse);
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 39), 0, ToastType.toast_default, 1.0f);
            }
        }
    }

    private void NickNameChangeResponse(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            var obj = WebResponseNickNameChange.Create(response);
            // Setting nickNamechange to 1 makes the next change paid. The new name and the Seed
            // balance are taken from the server reply.
            SingletonGO<UserAccount>.Instance.UserInfo.nickNamechange = 1;
            SingletonGO<UserAccount>.Instance.UserInfo.NickName = obj.afternick;
            SingletonGO<UserAccount>.Instance.UserInfo.Seed = obj.zem;
            LobbySceneController.Instance.m_LobbyUITopMenu.m_ChangeNickName.gameObject.SetActive(false);
            LobbySceneController.Instance.m_LobbyUITopMenu.m_NickName.color = Color.white;

            SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 984), obj.afternick), 0, ToastType.toast_default, 1.0f);

            // The parent is flagged with IsDontCreateContents before it is removed, then this
            // popup closes and the parent view is removed.
            ParentView.IsDontCreateContents = true;
            OnClickPopUpClose();
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(ParentView, true);
        }
        else
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage, 0, ToastType.toast_default, 1.0f);
        }

        // Runs on both success and failure, so input is always restored after a reply.
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }
}
