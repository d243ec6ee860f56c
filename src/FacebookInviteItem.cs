using UnityEngine;

/// <summary>
/// A cell of the Facebook invite list (LobbyUI_Friend_FacebookInviteList): a friend's name and
/// picture. A click on a friend not invited yet selects or unselects the friend and tells the list.
/// </summary>
public class FacebookInviteItem : UIItemDisplayInfo
{
    public UITexture FaceBookProFileImage;
    public GameObject InvitedObj;

    public bool Selected { get; private set; }
    public string id { get; private set; }

    private bool m_Invited;
    private OnMethod<FacebookInviteItem> m_OnClick;

    public void Set(FaceBookData data, OnMethod<FacebookInviteItem> onClick)
    {
        m_OnClick = onClick;
        m_Invited = data.invited;
        id = data.userInfo.Id;
        Selected = false;

        nameLabel.text = data.userInfo.Name;
        spriteSelect.gameObject.SetActive(false);
        InvitedObj.SetActive(m_Invited);

        // The picture is cached under the friend's id, as the friend list caches it.
        string url = data.userInfo.GetProfileUrl(Facebook.UserInfo.ProfileImageSize.Normal);
        SingletonGO<NetworkMGR>.Instance.DownloadTexture(url, ComUtils.GetTempFullPath(url, id), FaceBookProFileImage);
    }

    public void OnClickItem()
    {
        // A friend invited already cannot be picked again.
        if (m_Invited)
            return;

        Selected = !Selected;
        spriteSelect.gameObject.SetActive(Selected);

        if (m_OnClick != null)
            m_OnClick(this);
    }
}
