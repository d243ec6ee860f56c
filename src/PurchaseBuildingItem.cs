/*
 * Write-only setters pass values to one building choice row's labels, button and sprites.
 * SetIconSprite picks the row's icon from the build resource table.
 */
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

public sealed class PurchaseBuildingItem : MonoBehaviour 
{
	[SerializeField]
	private UIButton selectButton;
	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private UILabel priceLabel;
    [SerializeField]
    private UILabel lockLabel;
    [SerializeField]
    private UISprite iconSprite;
    [SerializeField]
    private UITexture iconTexture;
    [SerializeField]
    private UISprite selectSprite;

    public string Name
    {
        set { nameLabel.text = value; }
    }
    public string Price
    {
        set { priceLabel.text = value; }
    }
    public bool EnableCheck
    {
        set { selectSprite.gameObject.SetActive(value); }
    }
    public bool EnableLock
    {
        set { lockLabel.gameObject.SetActive(value); }
    }
    public string LockName
    {
        set
        {
            // A null or empty name hides the lock label. EnableLock also toggles the label, so
            // whichever is set last wins.
            lockLabel.gameObject.SetActive(!string.IsNullOrEmpty(value));
            lockLabel.text = value;
        }
    }
    public bool ShowButton
    {
        // Turns the button component off, while EnabledButton uses the button's own isEnabled
        // state.
        set { selectButton.enabled = value; }
    }
    public bool EnabledButton
    {
        set { selectButton.isEnabled = value; }
    }
    public void SetIconSprite(int style, int blockType ,int level)
    {
        CResBuildInfo buildInfo = SingletonGO<TableMGR>.Instance.GetResBuild(style, blockType ,level);
        // With no matching resource, the previous sprite stays.
        if(buildInfo!=null)
        {
            iconSprite.spriteName = buildInfo.ResOwnerCard;
        }
    }
}
