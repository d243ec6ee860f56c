/*
 * Popup that runs the base update each frame, returning early while bRequest is set.
 */
using UnityEngine;




public class GameUI_DicePvpTimer : GameUIPopupWithAuto
{
	public GameUI_DicePvpTimer()
	{
	}

	protected override void Update()
	{
		base.Update();
		if (bRequest)
			return;

     
	}

}
