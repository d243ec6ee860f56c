/// <summary>
/// Empty type passed as the first type argument of DiceInventory and LandmarkInventory.
/// </summary>
public class Inven
{
}
