/// <summary>
/// String tables (StrMGR) as the land card names them: TF_HOUSE is the in-game UI table.
/// </summary>
public enum TextForm
{
    TF_HOUSE = Category.INGAMEUI,
}
