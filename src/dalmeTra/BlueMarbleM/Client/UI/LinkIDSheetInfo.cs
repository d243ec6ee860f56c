namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Link ids of the guide web link list (GuideWebLinkData), named as the server names them:
    /// the caller opens ComUtils.ExecuteLink with the member's name.
    /// </summary>
    public enum LinkIDSheetInfo
    {
        HERO,
    }
}
