/*
 * Maps an integer error code to a localized string from the StrMGR singleton's OUTGAMEUI category,
 * with codes 1 to 4 picking string ids 821 to 824.
 */
using UnityEngine;

public static class ErrorCodeMessage
{
	public static string GetMessage(int errorCode)
	{
		string text = string.Empty;
		switch (errorCode)
		{
		case 1:
			text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 821);
			break;
		case 2:
			text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 822);
			break;
		case 4:
			text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 824);
			break;
		case 3:
			text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 823);
			break;
		// Zero, negative and every other unlisted code fall back to string id 820.
		default:
			text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 820);
			break;
		}
		return text;
	}
}
