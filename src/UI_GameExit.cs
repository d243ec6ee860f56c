/*
 * Shows a localized exit label and, on click, opens a confirmation popup whose OK exits the game
 * through GameClient and whose cancel does nothing.
 */
using UnityEngine;

public class UI_GameExit : MonoBehaviour {

	public UILabel m_ExitLabel;

	// Use this for initialization
	void Start () {
		m_ExitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 114);
	}

	public void onClickExit ()
	{
		UI_CommonPopup.DelOk fDelOk = () => {
			GameClient.Instance.ExitGame();
		};
		
		UI_CommonPopup.DelCancel fDelCancel = () => {
		};

		SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(
			SingletonGO<StrMGR>.Instance.GetString(182),
			SingletonGO<StrMGR>.Instance.GetString(571), fDelOk, fDelCancel) ;
	}
}
