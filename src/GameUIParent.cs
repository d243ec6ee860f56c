using UnityEngine;

/// <summary>
/// Base of the in-game result and ticket panels (GameUI_Result_Bankruptcy, GameUI_Result_TurnOver,
/// GameUI_SpecialTicket): a behaviour on the panel's object, which the panel destroys when done.
/// </summary>
public class GameUIParent : MonoBehaviour
{
}
