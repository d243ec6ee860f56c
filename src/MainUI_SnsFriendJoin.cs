/*
 * Shows SNS friends one at a time, each with a nickname label and a downloaded profile picture,
 * then removes itself when the list runs out. SetOpen must run first, because SetNext reads
 * m_SnsList at the cursor m_Step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MainUI_SnsFriendJoin : ViewController
{
	public UILabel m_SnsNameInfoLabel;
	public UITexture m_SnsProfileImage;

	private List<SNSPopUp> m_SnsList = null;
	private int m_Step = 0;

	public MainUI_SnsFriendJoin() { }


	void SetProfileImage(string URL)
	{
		string downloadURL = string.Format("https://graph.facebook.com/{0}/picture?type=normal", URL);
		string SavedPath = ComUtils.GetTempFullPath(downloadURL, URL);
		SingletonGO<NetworkMGR>.Instance.DownloadTexture(downloadURL, SavedPath, m_SnsProfileImage);
	}

	public void SetOpen(List<SNSPopUp> SnsFriendList)
	{
		AllowBackKey = true;
		UICamera.ignoreAllEvents = false;

        m_SnsList = SnsFriendList;
		SetNext();

		StartCoroutine(coClosePopup());
	}

	/// <summary>
	/// Advances exactly one entry after 5 seconds, so with a single friend in the list this closes
	/// the popup.
	/// </summary>
	IEnumerator coClosePopup(){
		yield return new WaitForSeconds(5f);

		SetNext ();
	}

	public void SetNext()
	{
		if (m_Step < m_SnsList.Count) 
        {
            m_SnsNameInfoLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 879), m_SnsList[m_Step].nickname);
            SetProfileImage(m_SnsList[m_Step].snsId);
            m_Step++;
		} 
		else 
		{
			BackButton ();
		}
	}

	public void OnClickGoSocial()
	{
		// Stops the pending 5-second advance before the views are rearranged.
		StopAllCoroutines ();

		// clear all-1로 만들어 주고 재정리 해준다.
		for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; --i)
		{
			// Walks the active list from the top down to index 1 while the top view is not the
			// lobby, so index 0 is never removed. The view below each removed one is flagged not
			// to rebuild its contents, except index 0.
			if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
			{
                if (i != 1) SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i-1].IsDontCreateContents = true;
				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
			}
		}
		LobbySceneController.Instance.OnClickFriendlyMatch ();

		BackButton ();
    }

	protected override void BackButton()
	{
		if(AllowBackKey)
		{
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
		}
	}
}
