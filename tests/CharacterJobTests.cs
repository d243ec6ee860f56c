// The character, deck, hero and costume jobs from the lobby, as a player runs them through the host: a new player
// (HostRun.ToLobby: the stand-in in this process, the host's scenes, the shipped tables), the lobby's own buttons,
// the screens' rows and buttons by name, and what the screens then show from the stand-in's answers.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CharacterJobTests : EngineTest
{
	static string Text(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no " + name + "\n" + HostRun.Screen());
		return go.GetComponent<UILabel>().text;
	}

	static int Count(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}

	static int Gold()
	{
		return int.Parse(Text("m_Gold").Replace(",", ""));
	}

	static void Open(string button, string shows)
	{
		HostRun.Send(button, "OnClick" + (button.StartsWith("menu") ? "Button" : ""));
		Assert.True(HostRun.Until(() => HostRun.Shows(shows)), shows + " never showed\n" + HostRun.Screen());
	}

	[Fact]
	public void SellingTwoCharacters_TakesThemFromTheList_AndPaysThePriceThePopupShowed()
	{
		HostRun.ToLobby();
		Open("menuCharacter", "CharacterCell(Clone)");
		Open("CharacterSellButton", "SellCell(Clone)");
		int before = Count("SellCell(Clone)"), gold = Gold();

		HostRun.Send("m_SellButton", "OnClick"); // nothing chosen: the popup asks nothing
		HostRun.Frames(10);
		Assert.False(HostRun.Shows("OkButton"));

		HostRun.Send("SellCell(Clone)#1", "OnClick");
		HostRun.Send("SellCell(Clone)#2", "OnClick");
		Assert.Equal(2, Count("SellChosenCell(Clone)"));
		int price = int.Parse(Text("m_SellCharacterPrice").Replace(",", ""));
		Assert.True(price > 0);
		HostRun.Send("m_SellButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");

		Assert.True(HostRun.Until(() => Count("SellCell(Clone)") == before - 2), HostRun.Screen());
		Assert.True(HostRun.Until(() => Gold() == gold + price), "gold " + Gold() + ", not " + (gold + price));
		Assert.Equal("0", Text("m_SellCharacterPrice"));
	}
}
