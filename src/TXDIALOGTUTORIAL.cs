/// <summary>
/// Declares an empty class with no constants or other members.
/// </summary>
public class TXDIALOGTUTORIAL
{
}
