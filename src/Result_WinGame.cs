/*
 * Fills the end-of-game ranking panel and closes it on click. Start sorts the players with
 * sortPlayerAssetDescendingHelper and fills Rank1, Rank2 and so on in that order; OnClick0 starts
 * the exit animation and sets bOK, and Update then waits for that animation to end before leaving
 * the game and destroying this UI.
 */
using UnityEngine;

public sealed class Result_WinGame : MonoBehaviour
{
	private bool bOK;
	public GameObject PanelObj;
	public GameObject ListObj;
    public ParticleSystem particleObj;
    private System.Collections.Generic.List<CPlayer> m_Player;

    void Start()
	{
        m_Player = GameController.Instance.Players;
        m_Player.Sort(new sortPlayerAssetDescendingHelper());

        bOK = false;
		int childs = ListObj.transform.childCount;
		for (int i = 0; i < childs; i++)
		{
			ListObj.transform.GetChild(i).gameObject.SetActive(false);
		}

        // A RankN child must exist for every player. The label shows the player's 1-based index in
        // GameController, not the rank: a player at index 2 ranked first appears as Player_3 on
        // Rank1.
        for (int i = 0; i < m_Player.Count; i++)
        {
            GameObject obj = ListObj.transform.Find("Rank" + (i + 1)).gameObject;
            obj.SetActive(true);       
            var nickname = obj.transform.Find("nickname").gameObject.GetComponent<UILabel>();
			var totalMoney = obj.transform.Find("TotalMoney").gameObject.GetComponent<UILabel>();

            var player = m_Player[i];
            if (player != null)
            {
                var playerIndex = GameController.Instance.GetPlayerIndex(player);
                nickname.text = string.Format("Player_{0}", playerIndex+1);
                totalMoney.text = SingletonGO<GuiMGR>.Instance.numberToStr(player.TotalAssets);
            }
        }

    }

    void Update()
    {
        if (bOK)
        {
            if (!PanelObj.GetComponent<Animation>().IsPlaying("result_center_out"))
            {
                // bOK is cleared first so the exit and destroy run only once.
                bOK = false;
                SingletonGO<AppMGR>.Instance.ExitGame();
                SingletonGO<GuiMGR>.Instance.DestroyUI(gameObject);
            }
        }
    }

    void OnClick0()
    {
        PanelObj.GetComponent<Animation>().Play("result_center_out");
        particleObj.Stop();
        bOK = true;
    }
}
