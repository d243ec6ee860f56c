/// <summary>
/// A MainUIPopUp subclass that adds nothing and keeps all base button behaviour.
/// </summary>
public class MainUIPopUp_Scroll : MainUIPopUp {
}
