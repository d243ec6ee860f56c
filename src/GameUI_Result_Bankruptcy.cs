/*
 * Bankruptcy result panel that destroys itself on the first frame GameController reports the game
 * has ended; its other handlers do nothing.
 */
using System.Collections;
using UnityEngine;

public class GameUI_Result_Bankruptcy : GameUIParent
{
    public GameObject GO_Panel;

    private const   int         CLEAR       = 1;
    private const   int         NOT_CLEAR   = 0;

    private void Start()
    {
        
    }
    
    private void RequestStageEndCallBack(IDictionary json)
    {

    }

	private void Update()
	{
		if(GameController.Instance.IsGameEnd)
		{
			Destroy(gameObject);
		}
	}

    public void onClickConfirm()
    {
    }
}
