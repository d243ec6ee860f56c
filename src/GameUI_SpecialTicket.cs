/*
 * A panel reference whose start and click handlers do nothing.
 */
using UnityEngine;

public class GameUI_SpecialTicket : GameUIParent
{
	public GameObject GO_Panel;

	public GameUI_SpecialTicket()
	{
	}

	private void Start()
	{
	}

	public void OnClick_UseSpecialTicket()
	{
	}

	public void OnClick_NoUseSpecialTicket()
	{
	}
}
