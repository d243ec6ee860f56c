/*
 * Holds the inspector-assigned widgets of one shop entry (backgrounds, name, grade, currency icon,
 * price, bonus, count, item texture, button and user data) and has no behavior of its own.
 */
using UnityEngine;

using UnityHelper;

using dalmeTra.BlueMarbleM.Client;

public class UIShopDisplayInfo : UIItemDisplayInfo
{
	public UISprite ItemBg;
	public UISprite TopBg;
	public UILabel NameLabel;
	public UILabel Grade; 
	public UITexture CurrencyTexture;
	public UISprite BottomBg;
	public UILabel Price;
	public UILabel Bonus;
	public UISprite BonusSprite;
	public UILabel ItemCount;
	public UITexture ItemTexture;
	
	public UIButton Button;

	public UIUserData UserData;
}
