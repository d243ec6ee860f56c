/// <summary>
/// What a character card shows: the user's copy (user index, level, exp, used, adventure,
/// costume, time limit), its card (character index, grade, type, collabo) and whether it is
/// selected in a list.
/// </summary>
public class Data_Character
{
    public int m_UserCharIdx;
    public int m_CharIdx;
    public int m_Level;
    public int m_Exp;
    public int m_Used;
    public int m_Adventure;
    public int m_CostumeIdx;
    public int m_ActLimitTime;
    public int m_grade;
    public int m_Type;
    public int m_CollaboIdx;

    public bool isSelected;
}
