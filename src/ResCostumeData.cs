using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;

[ResourceData("RES_Costume")]
public class ResCostumeData : BaseResourceData<List<ResCostumeDataInfo>>
{
    public ResCostumeData(string name) : base(name, typeof(ResCostumeData)) { }

    /// <summary>
    /// Returns the first row with this CostumeResIdx, or null.
    /// </summary>
    public ResCostumeDataInfo FindFromResCostumeIdx(int costumeResIdx)
    {
        return Value.Find(item => item.CostumeResIdx == costumeResIdx);
    }

    /// <summary>
    /// The character icon of the costume as worn by a card of charGrade. Empty when the costume is
    /// not in the table.
    /// </summary>
    public string FindCharIconStrFromResCostumeIdxnGrade(int costumeResIdx, Global.GradeIdx equipGrade, int equipType, Global.GradeIdx charGrade)
    {
        ResCostumeDataInfo info = FindFromResCostumeIdx(costumeResIdx);
        if (info == null)
            return string.Empty;

        switch (GetWornGrade(equipGrade, equipType, charGrade))
        {
            case Global.GradeIdx.C: return info.CharProfile_C;
            case Global.GradeIdx.B: return info.CharProfile_B;
            case Global.GradeIdx.A: return info.CharProfile_A;
            case Global.GradeIdx.S: return info.CharProfile_S;
            default: return info.CharProfile_SS;
        }
    }

    /// <summary>
    /// The model of the costume as worn by a card of charGrade. Empty when the costume is not in
    /// the table.
    /// </summary>
    public string FindModelStrFromResCostumeIdxnGrade(int costumeResIdx, Global.GradeIdx equipGrade, int equipType, Global.GradeIdx charGrade)
    {
        ResCostumeDataInfo info = FindFromResCostumeIdx(costumeResIdx);
        if (info == null)
            return string.Empty;

        switch (GetWornGrade(equipGrade, equipType, charGrade))
        {
            case Global.GradeIdx.C: return info.Model_C;
            case Global.GradeIdx.B: return info.Model_B;
            case Global.GradeIdx.A: return info.Model_A;
            case Global.GradeIdx.S: return info.Model_S;
            default: return info.Model_SS;
        }
    }

    /// <summary>
    /// A costume for its grade and above (EquipType ITEM) or with no grade (EquipGrade -1) takes the
    /// look of the wearer's grade; any other costume has the look of its own grade. The table has
    /// looks up to SS, which SSS cards also use.
    /// </summary>
    private Global.GradeIdx GetWornGrade(Global.GradeIdx equipGrade, int equipType, Global.GradeIdx charGrade)
    {
        if (equipType == (int)Global.CostumeType.ITEM || equipGrade < Global.GradeIdx.C)
            return charGrade;
        return equipGrade;
    }
}
