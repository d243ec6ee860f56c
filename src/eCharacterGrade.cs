/// <summary>
/// Card and oopart grades, C (1) to SSSS (7), as the tables number them (Global.GradeIdx).
/// </summary>
public enum eCharacterGrade
{
    Grade1 = 1,
    Grade2 = 2,
    Grade3 = 3,
    Grade4 = 4,
    Grade5 = 5,
    Grade6 = 6,
    Grade7 = 7,
}
