/*
 * Popup for editing the five preset chat messages held in UserAccount.ChatTextList. Start loads
 * the five default strings and fills one slot per stored message. A slot can be reset to its
 * default or replaced with text typed on the touch keyboard. Either way the new text goes to the
 * server through WebRequest.ChatSetMessage. On success the field and the account copy are updated.
 * CurChatTextInfo holds the slot being edited, and the request callbacks read it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using static dalmeTra.BlueMarbleM.Client.Global;

public class UI_ChatTextModifyPopup : ViewController
{
    [Serializable]
    public class ChatTextInfo
    {
        [HideInInspector]
        public string DefaultString;
        public int SlotNumber;
        public UILabel TitleLabel;
        public UIInput NickNameInput;
    }

    /// <summary>
    /// Needs at least as many entries as ChatTextList has messages, since Start indexes it by that
    /// count.
    /// </summary>
    public List<ChatTextInfo> ChatTextInfoList = new List<ChatTextInfo>(5);

    /// <summary>
    /// Index i holds the default text for slot i. OnClickSetDefault relies on this order.
    /// </summary>
    private List<string> DefaultChatMessageList = new List<string>();
    private ChatTextInfo CurChatTextInfo;

    private void Start()
    {
        AllowBackKey = true;

        DefaultChatMessageList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 136));
        DefaultChatMessageList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 137));
        DefaultChatMessageList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 138));
        DefaultChatMessageList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 139));
        DefaultChatMessageList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 140));

        for (int i = 0; i < SingletonGO<UserAccount>.Instance.ChatTextList.Count; i++)
        {
            ChatTextInfoList[i].SlotNumber = i;

            // The title shows the zero-based slot index.
            ChatTextInfoList[i].TitleLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 41), i.ToString());

            ChatTextInfoList[i].NickNameInput.value = SingletonGO<UserAccount>.Instance.ChatTextList[i];
        }
    }
    
    public void OnClickSetDefault(int idx)
    {
        // idx selects both the slot and its default text, so button indices must match list order.
        CurChatTextInfo = ChatTextInfoList[idx];

        // Touch input and the back key are blocked until the server answers. This holds on failure
        // too.
        UICamera.ignoreAllEvents = true;
        AllowBackKey = false;

        WebRequest.ChatSetMessage(CurChatTextInfo.SlotNumber, DefaultChatMessageList[idx], delegate (WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 42), 0, ToastType.toast_default, 1.0f);
                CurChatTextInfo.NickNameInput.value = DefaultChatMessageList[idx];
                // The account copy is updated only after the server accepts the message.
                SingletonGO<UserAccount>.Instance.ChatTextList[CurChatTextInfo.SlotNumber] = CurChatTextInfo.NickNameInput.value;
            }
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        });
    }

    public void OnClickCustomChat(int idx)
    {
        CurChatTextInfo = ChatTextInfoList[idx];

        StartCoroutine(ModifyTextCor());
    }

    IEnumerator ModifyTextCor()
    {
        UnityEngine.TouchScreenKeyboard keyboard;
        // The keyboard opens empty with autocorrection on and uses a localized placeholder.
        keyboard = UnityEngine.TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, true, false, false, false, SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 44));

        // The coroutine pauses until the keyboard closes, whether or not the text was confirmed.
        yield return new WaitUntil(() => keyboard.done);

        if (keyboard.status == TouchScreenKeyboard.Status.Done)
        {
            // The message is sent only when FindFromBanWord returns true. Otherwise a localized
            // toast is shown and nothing is stored.
            if(SingletonGO<TableMGR>.Instance.BannedWordsData.FindFromBanWord(keyboard.text) == true)
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                WebRequest.ChatSetMessage(CurChatTextInfo.SlotNumber, keyboard.text, delegate (WebResponse.ResponseData response)
                {
                    if (response.Success == true)
                    {
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 42), 0, ToastType.toast_default, 1.0f);
                        // keyboard.text is read again when the response arrives; the captured
                        // keyboard keeps it available.
                        CurChatTextInfo.NickNameInput.value = keyboard.text;
                        SingletonGO<UserAccount>.Instance.ChatTextList[CurChatTextInfo.SlotNumber] = CurChatTextInfo.NickNameInput.value;
                    }

                    UICamera.ignoreAllEvents = false;
                    AllowBackKey = true;
                });
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 39), 0, ToastType.toast_default, 1.0f);
            }
        }
        else
        {
            // A cancelled or lost keyboard leaves the slot unchanged.
            yield break;
        }
    }

    protected override void BackButton()
    {
        // Closing is refused while a chat request is pending.
        if(AllowBackKey == true)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
    }
}
