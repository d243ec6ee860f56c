/*
 * Fills one player's info panel from a CNetPlayer, setting the character icon, nickname, grade
 * sprite and level, and showing or hiding a win-streak badge.
 */
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;

public sealed class UI_FirstPlayerInfo : MonoBehaviour
{
    [SerializeField]
    private UILabel nameLabel;          // 이름
    [SerializeField]
    private UITexture iconTexture;      // 캐릭터 아이콘
    [SerializeField]
    private UISprite gradeSprite;       // 등급
    [SerializeField]
    private UILabel levelLabel;         // 레벨

    // 연승
    [SerializeField]
    private GameObject winningStreakObject;
    [SerializeField]
    private UILabel winningStreakLabel;

    /// <summary>
    /// The badge is shown only in PVP outside simulation mode, and only when ConstWin is above 4.
    /// In every other case it is hidden.
    /// </summary>
    public void Initialize(CNetPlayer player)
    {
        // 캐릭터 아이콘
        iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(player.m_PlayerBarIconName);

        // 이름
        nameLabel.text = player.NetPlayerInfo.Nickname;

        // 캐릭터 등급
        gradeSprite.spriteName = string.Format("grade_{0}", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(player.m_Grade).ToLower());

        // 레벨
        levelLabel.text = player.NetPlayerInfo.CharLevel.ToString();

        // 연승 표시
        if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp && !SingletonGO<AppMGR>.Instance.IsSimulationMode)
        {
            if (player.NetPlayerInfo.ConstWin > 4)
            {
                // Displays ConstWin plus one. For example, ConstWin 5 shows 6, so the smallest
                // number the badge can show is 6.
                winningStreakLabel.text = (player.NetPlayerInfo.ConstWin + 1).ToString();
                winningStreakObject.SetActive(true);
            }
            else
            {
                winningStreakObject.SetActive(false);
            }
        }
        else
        {
            winningStreakObject.SetActive(false);
        }
    }
}
