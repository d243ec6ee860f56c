/*
 * Shows tip objects one page at a time, moving on with each click or back key. After the last page
 * it sets isDone and recycles the object, and a null or empty list finishes at once in Init.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 마블하우스 팁
/// </summary>
public class UITip_MarbleHouse : ViewController
{
	public List<GameObject> tipUIList;
	private int clickCnt = 0;

	public bool isDone = false;

	/// <summary>
	/// 초기화
	/// </summary>
	public void Init()
	{
		AllowBackKey = true;
		isDone = false;
		clickCnt = 0;

		if (tipUIList != null && tipUIList.Count > 0)
		{
			for (int i = 0; i < tipUIList.Count; i++)
			{
				tipUIList[i].SetActive((i == 0));
			}
		}
		else
		{
			isDone = true;
			InGamePoolManager.Recycle(gameObject);
		}
	}
	protected override void BackButton()
	{
		if (!AllowBackKey)
			return;

		OnClickTip();
	}

	/// <summary>
	/// 팁 클릭시 해당 페이지로 이동
	/// </summary>
	public void OnClickTip()
	{
		clickCnt++;
		// With three pages, the first two clicks show pages 1 and 2, and the third click makes
		// clickCnt 3 and finishes.
		if (tipUIList.Count > clickCnt)
		{
			tipUIList[clickCnt - 1].SetActive(false);
			tipUIList[clickCnt].SetActive(true);
		}
		else
		{
			isDone = true;
			InGamePoolManager.Recycle(gameObject);
		}
	}
}
