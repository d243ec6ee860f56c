/*
 * Popup for reading and writing user messages, switching between a read pane and a write pane.
 * ReadInit fills the read pane from a mail list item's display data and remembers the message
 * index and sender. Reply opens the write pane for that sender, and WriteInit can also open it
 * directly for any recipient. Delete and Send go through WebRequest, block UI input and the back
 * key while they wait, and close the popup on success. IsReadLess records whether the write pane
 * was opened directly, which decides whether OK closes the popup or returns to the read pane.
 */
using UnityEngine;
using System;
using static dalmeTra.BlueMarbleM.Client.Global;

public class UI_MessagePopup : ViewController
{
    [Serializable]
    public class ReadMessage
    {
        public GameObject RootObj;
        public UILabel TitleLabel;
        public UILabel SenderLabel;
        public UILabel DateLabel;
        public UILabel ContentLabel;
        public UISprite SenderSystemIconSprite;
        public UITexture SenderSocialIconTexture;
        public UISprite GradeLineSprite;
        public UISprite GradeFrontLineSprite;
        public UISprite GradeBgSprite;
        public UISprite GradeSprite;
        public UITexture SenderCharIconTexture;
    }

    [Serializable]
    public class WriteMessage
    {
        public GameObject RootObj;
        public UILabel ReceptionLabel;
        public UILabel ContentLabel;
        public UIInput TextInput;
        public SpringPanel Spring;
        public UIPanel ChatPanel;
    }

    public ReadMessage ReadMessageInfo;
    public WriteMessage WriteMessageInfo;

    /// <summary>
    /// Index of the message being read, sent with the delete request.
    /// </summary>
    private int UserMessageIdx;
    /// <summary>
    /// Caret geometry, cached on the first input change and reused on later ones.
    /// </summary>
    private UIGeometry CaretPos;
    private Transform LabelTrans;
    /// <summary>
    /// Recipient for sending. It is set by ReadInit, and by WriteInit only when that pane is opened
    /// directly.
    /// </summary>
    private long SendUserId;
    private bool IsReadLess = true;

    // Use this for initialization
    void Start()
    {
        // Cached here for OnChangeInput, so input changes are only handled after Start has run.
        LabelTrans = WriteMessageInfo.TextInput.label.transform;
    }

    public void ReadInit(UIMailItemDisplayInfo MailDisplyinfo, int MailIcon, string ProfileImg, int userMessageIdx,string Contenttext,long sendUserId)
    {
        AllowBackKey = true;

        ReadMessageInfo.RootObj.SetActive(true);
        WriteMessageInfo.RootObj.SetActive(false);

        UserMessageIdx = userMessageIdx;
        SendUserId = sendUserId;

        ReadMessageInfo.TitleLabel.text = MailDisplyinfo.MailInfo.text;
        ReadMessageInfo.SenderLabel.text = MailDisplyinfo.SenderName.text;
        ReadMessageInfo.DateLabel.text = MailDisplyinfo.LeftTime.text;
        ReadMessageInfo.ContentLabel.text = Contenttext;

        // A MailIcon of 99 shows a sender portrait: the social texture when a ProfileImg is given,
        // otherwise the character icon with grade sprites. Any other value shows the system icon
        // sprite.
        if (MailIcon == 99)
        {
            ReadMessageInfo.SenderSystemIconSprite.gameObject.SetActive(false);

            if (string.IsNullOrEmpty(ProfileImg))
            {
                ReadMessageInfo.SenderSocialIconTexture.gameObject.SetActive(false);
                ReadMessageInfo.GradeLineSprite.gameObject.SetActive(true);

                ReadMessageInfo.SenderCharIconTexture.mainTexture = MailDisplyinfo.SenderIcon.mainTexture;
                ReadMessageInfo.GradeSprite.spriteName = MailDisplyinfo.SenderSocialGrade.spriteName;
                ReadMessageInfo.GradeBgSprite.spriteName = MailDisplyinfo.SenderSocialGradeBg.spriteName;
                ReadMessageInfo.GradeLineSprite.spriteName = MailDisplyinfo.SenderSocialGradeLine.spriteName;
                ReadMessageInfo.GradeFrontLineSprite.spriteName = MailDisplyinfo.SenderSocialFrontGradeLine.spriteName;
            }
            else
            {
                ReadMessageInfo.SenderSocialIconTexture.gameObject.SetActive(true);
                ReadMessageInfo.GradeLineSprite.gameObject.SetActive(false);

                ReadMessageInfo.SenderSocialIconTexture.mainTexture = MailDisplyinfo.SenderSocialIcon.mainTexture;
            } 
        }
        else
        {
            ReadMessageInfo.SenderSystemIconSprite.gameObject.SetActive(true);
            ReadMessageInfo.SenderSocialIconTexture.gameObject.SetActive(false);
            ReadMessageInfo.GradeLineSprite.gameObject.SetActive(false);

            ReadMessageInfo.SenderSystemIconSprite.spriteName = MailDisplyinfo.SenderSystemIcon.spriteName;
        }
    }

    public void OnClickDelete()
    {
        // Blocks all NGUI input and the back key until the server responds.
        UICamera.ignoreAllEvents = true;
        AllowBackKey = false;
        WebRequest.MessageRemove(UserMessageIdx, ResponseMessageRemove);
    }

    private void ResponseMessageRemove(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            // On success, shows a toast and closes the popup. The back key is re-enabled whatever
            // the result.
            SingletonGO<ViewControllerMGR>.Instance.ShowToast("_편지가 삭제되었습니다", 0, ToastType.toast_default, 1f);
            BackButton();
        }

        AllowBackKey = true;
    }

    public void OnClickReply()
    {
        // Passes false so the sender from ReadInit is kept and OK later returns to the read pane.
        WriteInit(ReadMessageInfo.SenderLabel.text, SendUserId, false);
    }

    public void OnClickOk()
    {
        if (IsReadLess)
        {
            BackButton();
        }
        else
        {
            ReadMessageInfo.RootObj.SetActive(true);
            WriteMessageInfo.RootObj.SetActive(false);

            IsReadLess = true;
        }
    }

    public void WriteInit(string ReceptionString,long userIdx, bool ByReadLess = true)
    {
        AllowBackKey = true;

        ReadMessageInfo.RootObj.SetActive(false);
        WriteMessageInfo.RootObj.SetActive(true);
        IsReadLess = ByReadLess;

        // When the pane is reached through Reply, SendUserId keeps the sender stored by ReadInit.
        if (ByReadLess)
        {
            SendUserId = userIdx;
        }

        WriteMessageInfo.ReceptionLabel.text = ReceptionString;
        // Clears any text left from an earlier use of the write pane.
        WriteMessageInfo.TextInput.value = string.Empty;
    }

    public void OnChangeInput()
    {
        if (WriteMessageInfo.TextInput.caret != null)
        {
            if (CaretPos == null)
            {
                CaretPos = WriteMessageInfo.TextInput.caret.geometry;
            }

            // Converts one caret vertex into world space through the label's transform. A caret
            // above 0.6 or at or below -0.6 scrolls the chat panel by one font size.
            Vector3 CaretPosition = LabelTrans.TransformPoint(CaretPos.verts[1]);

            if (CaretPosition.y > 0.6f)
            {
                SetPosition(-WriteMessageInfo.TextInput.label.fontSize);
            }
            else if (CaretPosition.y <= -0.6f)
            {
                SetPosition(WriteMessageInfo.TextInput.label.fontSize);
            }
        }
    }

    /// <summary>
    /// Moves the spring transform and shifts clipOffset by the opposite amount. If the spring and
    /// the panel share a position, a Size of -20 moves them down 20 and raises clipOffset.y by 20.
    /// </summary>
    private void SetPosition(int Size)
    {
        Vector3 NewPosition = WriteMessageInfo.ChatPanel.transform.localPosition;
        NewPosition.y += Size;

        Vector3 Move = NewPosition - WriteMessageInfo.Spring.transform.localPosition;
        Vector2 Offset = WriteMessageInfo.ChatPanel.clipOffset;

        Offset.x -= Move.x;
        Offset.y -= Move.y;

        WriteMessageInfo.Spring.transform.localPosition = NewPosition;
        WriteMessageInfo.ChatPanel.clipOffset = Offset;
    }

    public void OnClickSend()
    {
        // More than 4 characters means at least 5. A message to yourself fails this test at any
        // length and falls through to the second branch. A short message to someone else reaches
        // the third branch.
        if (WriteMessageInfo.TextInput.value.Length > 4 && SendUserId!= SingletonGO<UserAccount>.Instance.UserInfo.UserId)
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            WebRequest.MessageSend(SendUserId, "testee", WriteMessageInfo.TextInput.value, ResponseMessageSend);
        }
        else if (SendUserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast("_자기자신에게 보낼 수 없습니다", 0, ToastType.toast_default, 1f);
        }
        else
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast("_최소 5자, 최대 200자까지 가능", 0, ToastType.toast_default, 1f);
        }
    }

    private void ResponseMessageSend(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast("_전송 완료", 0, ToastType.toast_default, 1f);
            BackButton();
        }

        AllowBackKey = true;
    }

    protected override void BackButton()
    {
        // Removes this controller from ViewControllerMGR. Both success handlers and OK in the
        // directly opened write pane close the popup this way.
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
    }
}
