/// <summary>
/// What an ooparts slot or card shows: the slot (index, open type), the user's copy (user index,
/// ooparts index, level, used, time limits), its grade and type, and its selection state.
/// </summary>
public class DataUI_Ooparts
{
    public int m_SlotIdx;
    public int m_SlotOpenType;
    public int m_UserOpartIdx;
    public int m_OpartIdx;
    public int m_Level;
    public int m_Used;
    public int m_Grade;
    public int m_Type;
    public int m_MinLevelupRate;
    public int m_LimitPeriod;
    public int m_UsageLimitTime;

    public bool isSelected;
    /// <summary>
    /// Whether the ooparts can be worn (changed) on the current character.
    /// </summary>
    public bool m_IsCheckChange;
}
