/*
 * Popup that lists a package product's contents and buys it. CreateContents takes the Product from
 * the intent and fills the recycled list and the display info. OnClickPurchase then runs either a
 * direct shop purchase or a store payment through the server and InAppPurchaseManager, and the
 * successful paths end in ResponseBuyPackage. A success there sets IsRemove, shows the received
 * items, refreshes user info and closes the popup, and DestroyContents then hands the product back
 * under RemovePakage. While each server or store call is pending, the back key and all UI events
 * are blocked, and each response unblocks them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{ 
	public sealed class UI_CostumePackagePopup : ViewController
	{
		public List<UILabel> m_MenuLabel;

		public UICostumePackDisplayInfo CostumePackDisplayInfo;

		public GameObject m_RightofDefenseObj;

		public UIRecycleListScroll RecycleScroll;
        
		private Product Pakage;

		private bool IsRemove;

		private int DepthNum = 0;

		public void SettingDepth(int depth)
		{
			// Stored so the purchase result popups can put the lobby top menu back at this depth.
			DepthNum = depth;
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(DepthNum);
		}

		void Start()
		{ 
			m_MenuLabel[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,573);
			m_MenuLabel[1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 25);
			m_MenuLabel[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 15);
		}

		public override void CreateContents()
		{
			AllowBackKey = true;
			// Without a PakageItemList entry in the intent, Pakage stays null and no list is
			// built.
			if (Intent != null && Intent.ContainsKey("PakageItemList"))
			{
				Pakage = Intent["PakageItemList"] as Product;
				SetPakageList(Pakage);
				CostumePackDisplayInfo.SetProduct(Pakage);
			}
		}

		public override void DestroyContents()
		{
			// IntentReturn is set only after a successful purchase and carries the purchased
			// Product under the key RemovePakage.
			if (IsRemove)
			{
				Dictionary<string, object> _intent = new Dictionary<string, object>();
				_intent.Add("RemovePakage", Pakage);
				IntentReturn = _intent;
			}
		}

		protected override void BackButton()
		{
			if (AllowBackKey)
			{
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
            }
		}

        private void SetPakageList(Product Pakage) 
		{
            var ItemList = Pakage.Items;
            
            UIRecycleListScroll.OnInitializeItem event1 = (go, seq) =>
            {
                // Each row is bound by its sequence index, and the last row hides its grade
                // background.
                go.Index = seq;

                if (seq == ItemList.Count - 1)
                    go.gradeSpriteBg.gameObject.SetActive(false);

                // Names come from a different table for each item type. Each count is shown as "
                // x{count}", so ItemCount 3 gives " x3". Types not listed here leave the row's
                // labels as they were.
                switch (ItemList[seq].ItemType)
                {
                    case Item.ITEM_TYPE_GEM:
                    case Item.ITEM_TYPE_GEM_3X:
                    case Item.ITEM_TYPE_GEM_5X:
                    case Item.ITEM_TYPE_GOLD:
                    case Item.ITEM_TYPE_DICE:
                    case Item.ITEM_TYPE_LIGHTDICE:
                    case Item.ITEM_TYPE_HEART:
                    case Item.ITEM_TYPE_MILEAGE:
                    case Item.ITEM_TYPE_LUCKY:
                    case Item.ITEM_TYPE_STAT_INIT:
                    case Item.ITEM_TYPE_STAT_INIT_HALF:
                        var _item = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(ItemList[seq].ItemIdx);
                        go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(_item.NameStrIdx);
                        go.levelLabel.text = string.Format(" x{0}", ItemList[seq].ItemCount);
                        break;
                    case Item.ITEM_TYPE_AD_BUFF:
                    case Item.ITEM_TYPE_AD_BUFF_3X:
                    case Item.ITEM_TYPE_AD:
                        // Ad items and costume items missing from their tables leave the row's
                        // labels as they were.
                        CAdventureItemInfo _AdItem = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(ItemList[seq].ItemIdx);
                        if (_AdItem != null)
                        {
                            go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(_AdItem.NameStrIdx);
                            go.levelLabel.text = string.Format(" x{0}", ItemList[seq].ItemCount);
                        }
                        break;
                    case Item.ITEM_TYPE_CHAR_CARD:
                        CCharCardInfo _CharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(ItemList[seq].ItemIdx);
                        // When ItemIdx is not a card index, it is resolved through the item table,
                        // and that item's ItemVal is used as the card index.
                        if (_CharCardInfo == null)
                        {
                            var _CardItemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(ItemList[seq].ItemIdx);
                            _CharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(_CardItemInfo.ItemVal);
                        }
                        CCharInfo _CharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(_CharCardInfo.ResIdx);
                        go.nameLabel.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(_CharInfo.CharNameStrIdx), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(_CharCardInfo.Grade));
                        go.levelLabel.text = string.Format(" x{0}", ItemList[seq].ItemCount);
                        break;
                    case Item.ITEM_TYPE_OOPARTS_CARD:
                        CCharOopartsInfo _oOpartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(ItemList[seq].ItemIdx);
                        // Same fallback as for character cards: the item row's ItemVal gives the
                        // ooparts index.
                        if (_oOpartsInfo == null)
                        {
                            var _oOpartsItemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(ItemList[seq].ItemIdx);
                            _oOpartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(_oOpartsItemInfo.ItemVal);
                        }
                        go.nameLabel.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(_oOpartsInfo.NameStrIdx), SingletonGO<TableMGR>.Instance.OopartsGradeConverter(_oOpartsInfo.grade));
                        go.levelLabel.text = string.Format(" x{0}", ItemList[seq].ItemCount);
                        break;
                    case Item.ITEM_TYPE_COSTUME:
                        CostumeDataInfo _Costume = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(ItemList[seq].ItemIdx);
                        if (_Costume == null)
                            break;
                        go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(_Costume.NameStrIdx);
                        go.levelLabel.text = string.Format(" x{0}", ItemList[seq].ItemCount);
                        break;
                }
            };

			RecycleScroll.onInitializeItem = event1;
			RecycleScroll.Init(ItemList.Count, true);
        }

		public void OnClickPurchase()
		{
			var _productId = SingletonGO<TableMGR>.Instance.GetShopProductCode(Pakage.ProductIdx);
			// A non-empty store product code means a store payment. Otherwise the package is
			// bought straight from the server shop with ShopBuy.
			if (!string.IsNullOrEmpty(_productId))
			{
				AllowBackKey = false;
				UICamera.ignoreAllEvents = true;
				// PaymentStart returns a paymentIdx, which is passed on to the store order or to
				// PaymentComplete. If PaymentStart fails, input is unblocked and no popup is
				// shown.
				WebRequest.PaymentStart(Pakage.ProductIdx, Pakage.SaleType, delegate (WebResponse.ResponseData response)
				{
					AllowBackKey = true;
					UICamera.ignoreAllEvents = false;
					if (response.Success)
					{
						var paymentIdx = response.GetValue<int>("paymentIdx");

						AllowBackKey = false;
						UICamera.ignoreAllEvents = true;
						// Input stays blocked and the indicator stays up until the store result
						// callback fires.
						SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 79));

						//차이나
						if(!Application.isEditor && AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ)
						{
							// Outside the editor on the China market, the order carries the
							// paymentIdx and success is not sent to PaymentComplete here. Instead,
							// the notice's ok calls ResponseBuyPackage with null.
							InAppPurchaseManager.Instance.OnPurchasedResultCallback = delegate (InAppPurchase.PurchasedResult result)
							{
								AllowBackKey = true;
								UICamera.ignoreAllEvents = false;
								SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
								if (result.Success)
								{
									UI_CommonPopup.DelOk DelPopUpOk = delegate
									{
										ResponseBuyPackage(null);
									};
									SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 186), DelPopUpOk);
									LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(DepthNum);
								}
								else
								{
									UI_CommonPopup.DelOk PopUpOk = delegate
									{
									};
									SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("", result.Error, PopUpOk);
									LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(DepthNum);
								}
							};

							InAppPurchaseManager.Instance.BuyProductWithOrder(Pakage.ProductIdx, paymentIdx, SingletonGO<StrMGR>.Instance.GetString(Pakage.ProductNameIdx), Pakage.FinalItemCnt);
						}
						//일반 마켓
						else
						{
							// The result callback is set before BuyProduct, so the purchase result
							// reaches this popup. A store success is sent with its receipt and
							// signature to PaymentComplete, whose response goes to
							// ResponseBuyPackage.
							InAppPurchaseManager.Instance.OnPurchasedResultCallback = delegate (InAppPurchase.PurchasedResult result)
							{
								AllowBackKey = true;
								UICamera.ignoreAllEvents = false;
								SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
								if (result.Success)
								{
									AllowBackKey = false;
									UICamera.ignoreAllEvents = true;
									WebRequest.PaymentComplete(paymentIdx, result.Receipt, result.Signature, Pakage, ResponseBuyPackage);
								}
								else
								{
									// A store failure shows its error in a common popup with an
									// empty ok callback and restores the lobby top menu depth.
									UI_CommonPopup.DelOk PopUpOk = delegate
									{
									};
									SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("", result.Error, PopUpOk);
									LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(DepthNum);
								}
							};

							InAppPurchaseManager.Instance.BuyProduct(Pakage.ProductIdx);
						}
					}
				});
			}
			else
			{
				AllowBackKey = false;
				UICamera.ignoreAllEvents = true;
				WebRequest.ShopBuy(Pakage, ResponseBuyPackage);
			}
		}

        public void ResponseBuyPackage(WebResponse.ResponseData response)
        {
			AllowBackKey = true;
			UICamera.ignoreAllEvents = false;

			//차이나에서는 결제 성공으로 처리한 후에 서버에 결고를 요청한다. 이경우 response 는 Null 로 넘어온다.
			if(AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ChinaMarket_MJ && response == null)
            {
				// With a null response on the China market, the package is only marked for
				// removal; no reward popup, user info refresh or close follows.
				IsRemove = true;
				return;
            }

			// A failed response only unblocks input, and the popup stays open.
			if (response.Success)
			{
				IsRemove = true;
				var _response = WebResponseShopBuy.Create(response);

				List<Item> _getList = _response.mailItems;
				List<CostumeListData> _createCostume = _response.costumes.created;

				UI_CommonPopup.DelOk delOk = delegate
				{
				};

				string _completeText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 580);

				//다량의 아이템을 Notice에 출력하기에는 공간 부족으로 MailBox에 출력
				GameObject _getMailPopObj = SingletonGO<ViewControllerMGR>.Instance.CreateGetMailPopUp(Global.AssetBundlePathes.Ui_Prefab_Popup, "panel(lobby_ui_mailbox_receiveAll_popup)", GameCommon.m_UiCenter, _completeText, null, delOk);
				// The received mail items and created costumes are gathered into one UserMail list
				// for the receive-all popup.
				List<UserMail> _mailList = new List<UserMail>();

				//Items
				if (_getList != null)
				{
					for (int i = 0; i < _getList.Count; i++)
					{
						UserMail _mail = new UserMail();
						_mail.ItemIdx = _getList[i].ItemIdx;
						_mail.ItemType = _getList[i].ItemType;
						_mail.ItemCount = _getList[i].ItemCount;
						_mailList.Add(_mail);
					}
				}

				//Costume
				if (_createCostume != null)
				{
					for (int i = 0; i < _createCostume.Count; i++)
					{
						UserMail _mail = new UserMail();
						_mail.ItemIdx = _createCostume[i].CostumeIdx;
						// Each created costume counts as one costume item.
						_mail.ItemType = Item.ITEM_TYPE_COSTUME;
						_mail.ItemCount = 1;
						_mailList.Add(_mail);
					}
				}

				LobbyUI_MailBoxReceiveAll _LobbyUI_MailBoxReceiveAll = _getMailPopObj.GetComponent<LobbyUI_MailBoxReceiveAll>();
				_LobbyUI_MailBoxReceiveAll.MailDivision(_mailList, false);
				_LobbyUI_MailBoxReceiveAll.BtnLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13);

				// User info is fetched a frame later, and its response closes this popup.
				StartCoroutine(GetUserInfo());
			}
		}

		IEnumerator GetUserInfo()
		{
			yield return new WaitForEndOfFrame();
			// Input is blocked until ResponseUserInfo runs.
			AllowBackKey = false;
			UICamera.ignoreAllEvents = true;
			WebRequest.UserInfo(ResponseUserInfo);
		}

        private void ResponseUserInfo(WebResponse.ResponseData response)
        {
			// AllowBackKey must be true before BackButton is called, because BackButton removes
			// the popup only when it is set.
			AllowBackKey = true;
			UICamera.ignoreAllEvents = false;
			BackButton();
		}

		public void OnClickOnRightOfDefense()
		{
			m_RightofDefenseObj.SetActive(true);
		}

		public void OnClickOffRightOfDefense()
		{
			m_RightofDefenseObj.SetActive(false);
		}
	}
}
