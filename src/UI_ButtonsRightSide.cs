/*
 * Sets up the right-side in-game buttons for the current game mode and keeps the grid laid out
 * after buttons are toggled. Start fixes the panel depth at 500 and caches the emoticon component,
 * which OnClickBackButton later forwards to.
 */
using UnityEngine;

public class UI_ButtonsRightSide : MonoBehaviour
{
    public UIGrid grid;

	public GameObject ui_Auto;
	public UI_StoryTipButton ui_StoryTip;
	public GameObject ui_Toll;
	public GameObject ui_Emotion;
	public UI_ExitButton ui_Exit;
	public UI_SkipButton ui_Skip;

    private UI_Emoticon emoticon;
    private UIPanel panel;

    private void Start()
    {
        panel = GetComponent<UIPanel>();
        if(panel != null)
        {
            panel.depth = 500;
        }

        // ui_Emotion must be assigned; the cached emoticon may be null, which OnClickBackButton
        // checks.
        emoticon = ui_Emotion.GetComponent<UI_Emoticon>();
    }

	public void ShowButtons(GameController.GameMode mode)
	{
		// In spectator mode the Auto and Emotion buttons are hidden and Exit is shown. Otherwise
		// Exit is hidden. Modes other than these four leave every button except Skip as it was.
		if( mode == GameController.GameMode.Pvp || mode == GameController.GameMode.Challenge || mode == GameController.GameMode.Friendly )
		{
			ui_Auto					.SetActive( !GameClient.Instance.SpectorMode );
			ui_Toll					.SetActive( true );
			ui_StoryTip				.gameObject.SetActive( false );
			ui_Emotion				.SetActive( !GameClient.Instance.SpectorMode );
			ActiveExitButton		( GameClient.Instance.SpectorMode );
		}
		else if( mode == GameController.GameMode.Story )
		{
			ui_Auto					.SetActive( false );
			ui_Toll					.SetActive( true );
			ui_StoryTip				.gameObject.SetActive( true );
			ui_Emotion				.SetActive( false );
			ActiveExitButton		( true );
		}

		if( ui_Skip != null )
		{
			ui_Skip					.gameObject.SetActive( false );
		}

		// Inactive children are skipped by the grid, so it is repositioned after the visibility
		// changes to close gaps.
		grid.Reposition();
	}

	public void ActiveExitButton( bool value )
	{
		if( ui_Exit == null ) return;

		ui_Exit						.gameObject.SetActive( value );
		grid.Reposition();
	}

	public bool OnClickBackButton()
	{
		// The emoticon handles the back key only while its button is active. Otherwise false is
		// returned.
		if( ui_Emotion.activeSelf && emoticon != null )
		{
            return emoticon.OnClickBackButton();
		}

        return false;
	}
}
