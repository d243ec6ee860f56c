/*
 * Popup comparing two entries: slot 0 shows a costume by its index, and slot 1 shows an item with
 * a count. Slot 1's icon comes from the grow-up row matched by price.
 */
using UnityEngine;

public sealed class UI_CostumeOverLapPopup : ViewController
{
	[System.Serializable]
	public class OverlapDisplayData
	{
		public UISprite BGSprite;
		public UISprite LineSprite;
		public UITexture IconTexture;
		public UILabel NameLabel;
	}

	public OverlapDisplayData[] OverlapDisplayDataArray;

	public void Init(int costumeidx, int itemidx, int itemPrice)
	{
		// UI input and the back key are re-enabled before anything can return early.
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
		OverlapDisplayDataArray[0].BGSprite.spriteName = "img_item_bg";
		OverlapDisplayDataArray[0].LineSprite.spriteName = "img_item_frame";
		CostumeDataInfo _costume = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeidx);
		// An unknown costume index returns here. Only slot 0's background and frame are set by
		// then; its icon and name and all of slot 1 stay unfilled.
		if (_costume == null)
		{
			return;
		}
		ResCostumeDataInfo _rescosume = SingletonGO<TableMGR>.Instance.ResCostumeData.FindFromResCostumeIdx(_costume.CostumeResIdx);
		OverlapDisplayDataArray[0].IconTexture.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(_rescosume.IconFileName);
		OverlapDisplayDataArray[0].NameLabel.text = SingletonGO<StrMGR>.Instance.GetString(_costume.NameStrIdx);

		OverlapDisplayDataArray[1].BGSprite.spriteName = "img_item_bg";
		OverlapDisplayDataArray[1].LineSprite.spriteName = "img_item_frame";
		CostumeGrowUpInfoDataInfo _growup = SingletonGO<TableMGR>.Instance.CostumeGrowUpInfoData.FindFromPrice(itemPrice);
		OverlapDisplayDataArray[1].IconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(_growup.SellPriceIcon);
		CItemNewInfo _item = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(itemidx);
		// Name and count share one label on two lines, and the count is itemPrice passed through
		// ComUtils.GetComma.
		OverlapDisplayDataArray[1].NameLabel.text = string.Format("{0}\nx{1}", SingletonGO<StrMGR>.Instance.GetString(_item.NameStrIdx), ComUtils.GetComma(itemPrice));
	}

	protected override void BackButton()
	{
		if (AllowBackKey)
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
	}
}
