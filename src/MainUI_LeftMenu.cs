/*
 * Toggles the left menu by playing one legacy Animation clip forward or, from its last frame, in
 * reverse, with a private flag tracking direction.
 */
using UnityEngine;

// 왼쪽 서브 메뉴 컨트롤러
public class MainUI_LeftMenu : ViewController
{
	public bool m_bUpdate;

	public GameObject GO_TaskMenuButton;
	public GameObject GO_FriendMenuButton;
	public GameObject GO_NoticeMenuButton;

	/// <summary>
	/// True means the clip last ran forward, so the next click reverses it; Start sets it true.
	/// </summary>
	private bool _bIsMenuState;

	void Start()
	{
		m_bUpdate = true;
		this._bIsMenuState = true;
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void onClickLeftMenu()
	{
		if (this._bIsMenuState == true)
		{
			this._bIsMenuState = false;
			// Jumping to the end before setting speed -1 lets the reverse play start from the
			// clip's final frame.
			this.gameObject.GetComponent<Animation>()["MainLobby_Left_Menu"].normalizedTime = 1.0f;
			this.gameObject.GetComponent<Animation>()["MainLobby_Left_Menu"].speed = -1.0f;
			this.gameObject.GetComponent<Animation>().Play("MainLobby_Left_Menu");
		}
		else
		{
			this._bIsMenuState = true;
			this.gameObject.GetComponent<Animation>()["MainLobby_Left_Menu"].speed = 1.0f;
			this.gameObject.GetComponent<Animation>().Play("MainLobby_Left_Menu");
		}
	}

}
