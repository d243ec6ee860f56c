/*
 * Fills one chat row: the sender name, an optional country flag, the message and an item name.
 * Clicking the row asks the server for that user's deck and shows it in a friend info popup. When
 * IsMove is set, Update scrolls the message label sideways and wraps it around in a loop.
 */
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

public sealed class UIPopupChatLine : UIItemDisplayInfo
{
    public UILabel messagelabel;
    public UITable MessageTable;
    public BoxCollider NickNameCol;
    public BoxCollider ItemNameCol;
    public UISprite NationSprite;
    /// <summary>
    /// An id of 0 or the local player's own id turns off the user info click.
    /// </summary>
    public long UserId;
    public bool IsMove;
    Vector3 Move;
    Transform MessageTrans;

    public string Name
    {
        set
        {
            nameLabel.text = value;
        }
    }
    public string Message
    {
        set
        {
            messagelabel.text = value;
        }
    }
    public string ItemName
    {
        set
        {
            wearLabel.text = value;
        }
    }

    /// <summary>
    /// An empty code hides the flag and puts the name at the origin. A known code shows its flag
    /// and moves the name 50 units to the right. An unknown code leaves the flag and the position
    /// as they were.
    /// </summary>
    public string Nation
    {
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                NationSprite.gameObject.SetActive(false);
                nameLabel.transform.localPosition = Vector3.zero;
                return;
            }

            var data = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(value);
            if (data != null)
            {
                NationSprite.spriteName = data.IconName;
                NationSprite.gameObject.SetActive(true);
                nameLabel.transform.localPosition = new Vector3(50f, 0f, 0f);
            }
        }
    }

    public void OnClickUserInfo()
    {
        if (UserId != 0 && UserId != SingletonGO<UserAccount>.Instance.UserInfo.UserId)
            WebRequest.FriendDeckInfo(UserId, ResponseUserDeckInfoList);
    }

    void ResponseUserDeckInfoList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            // If a friend info popup is already on top, it is filled again with the new deck data
            // rather than opening a second one. A failed reply is ignored.
            if (typeof(UI_FriendSimpleInfoPopup) != SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType())
            {
                (SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( 
                    AssetBundlePathes.Ui_Prefab_Popup, UI_FRIENDSIMPLEINFO_POPUP,
                    LobbySceneController.Instance.LayerDepth10) as UI_FriendSimpleInfoPopup).init(
                    WebResponseFriendDeckInfo.Create(response));
            }
            else
            {
                (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController() as UI_FriendSimpleInfoPopup)
                    .init(WebResponseFriendDeckInfo.Create(response));
            }
        }
    }

    void Start()
    {
        // The per-frame step is worked out once here from that frame's deltaTime, at 100 units per
        // second leftward.
        Move = new Vector3(-1, 0, 0) * Time.deltaTime * 100;

        MessageTrans = messagelabel.transform;
    }

    void Update()
    {
        if (!IsMove)
            return;

        // Once the label passes x = -630, it jumps to x = +630, so the text keeps scrolling in a
        // loop from right to left.
        if(MessageTrans.transform.localPosition.x < -630f)
        {
            MessageTrans.transform.localPosition = new Vector3(1, 0, 0) * 630f;
        }

        MessageTrans.transform.localPosition += Move;
    }
}
