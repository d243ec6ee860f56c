/// <summary>
/// Serializable plain record of one user costume entry: ids, two limit times and level.
/// </summary>
[System.Serializable]
public class CostumeListData {
    public int UserCostumeIdx;
    public int CostumeIdx;
    public int ActLimitTime;
    public int UseLimitTime;
    public int Level;
}
