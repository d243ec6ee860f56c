/// <summary>
/// Kinds of character card (their Type). Type 3 cards are left out of the book and parties and
/// type 5 are collaboration cards; CPetnerType is the partner card.
/// </summary>
public enum eCharacterType
{
    CPetnerType = 4,
}
