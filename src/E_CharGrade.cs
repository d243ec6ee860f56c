/// <summary>
/// Hero grades by star count. EPIC is taken as the third grade (after normal and rare); no table
/// or other screen in the project names the grades' values.
/// </summary>
public enum E_CharGrade
{
    EPIC = 3,
}
