// The views of the lobby's event chat, as the lobby scene would give them (the scene file is not here): the chat
// room's scrolling list of lines (ChatLine, the row class its code casts to), its scroll view's spring (the code
// snaps it to the last line), and the font its lines are measured in (blank: no glyph has a width, so no line
// is split). The chat service's client and its stand-in: src/VivoxCommunicate.cs, stubs/Vivox.
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public static partial class Scenes
{
	static void EventChat(LobbyUI_TopMenu top)
	{
		top.m_ChatScrollview.gameObject.AddComponent<SpringPanel>();
		top.m_ChatFont = new Font("chat");
		List(top.m_ChatRecycleScroll, Row<UIPopupChatLine>(top.m_ChatRecycleScroll, "ChatLine"), 8, 1);
	}
}
