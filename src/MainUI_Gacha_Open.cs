/*
 * Shows the character-reveal panel used during a character draw: it hides the lobby top menu and
 * mission alert while open and restores the alert on destroy. A caller passes in a list of card
 * indices, and each OpenChar call shows the grade sprite and name of the next card in that list.
 */
using UnityEngine;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;

public sealed class MainUI_Gacha_Open : ViewController
{
	public UIEventTrigger	m_btn;
    public UILabel m_lbl;
    public UIEventTrigger   m_skip;
    public UIEventTrigger   m_OpenAll;
    public UILabel          m_OpenLabel;

    public GameObject       m_Bg;
    public UISprite         m_Grade;
    public UILabel          m_name;

    /// <summary>
    /// Holds the list given to SetChar. The panel steps through it with m_Count as the index of the
    /// next card to show.
    /// </summary>
    private List<int> m_CharIdx = new List<int>();
    private int m_Count;

	public override void CreateContents()
	{
        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(false);
        m_lbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 364);
        m_OpenLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 253);
        m_Bg.SetActive(false);

        LobbySceneController.Instance.m_LobbyUITopMenu.m_AlertPopUpMission.gameObject.SetActive(false);
	}

	public override void DestroyContents()
	{
	    LobbySceneController.Instance.m_LobbyUITopMenu.m_AlertPopUpMission.gameObject.SetActive(true);
    }

    /// <summary>
    /// Keeps the caller's list reference rather than a copy, so entries the caller adds later are
    /// also revealed.
    /// </summary>
    public void SetChar(List<int> Idx)
    {
        m_CharIdx = Idx;
    }

    /// <summary>
    /// Does nothing once every index has been shown. Each call shows exactly one card and advances
    /// m_Count by one.
    /// </summary>
    public void OpenChar()
    {
        if (m_Count < m_CharIdx.Count)
        {
            CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_CharIdx[m_Count]);
            CCharInfo basicInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
            m_Bg.SetActive(true);
            // The sprite name is "grade_" followed by whatever string CharacterGradeConverter
            // returns for the card grade, lowercased.
            m_Grade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            m_name.text = SingletonGO<StrMGR>.Instance.GetString(basicInfo.CharNameStrIdx);
            
            ++m_Count;

            // Grades 4 and above also call Config.GetVibrate.
            if(charCardInfo.Grade >= 4)
                Config.GetVibrate();
        }
    }
}
