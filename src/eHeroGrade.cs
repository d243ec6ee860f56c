/// <summary>
/// Hero grades, one to five stars.
/// </summary>
public enum eHeroGrade
{
    Grade1 = 1,
    Grade2 = 2,
    Grade3 = 3,
    Grade4 = 4,
    Grade5 = 5,
}
