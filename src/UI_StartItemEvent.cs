/*
 * Start-of-game item event UI. Init starts a coroutine over a map from item index to players,
 * skipping entries with no players. After the loop, the UI destroys itself through the GUI
 * manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class UI_StartItemEvent : MonoBehaviour
{
	public void Init(Dictionary<int, List<CPlayer>> _dctItemListWithPlayers)
	{
		if (null == _dctItemListWithPlayers)
			return;

		StartCoroutine(this.coStartItemEvent(_dctItemListWithPlayers));
	}

	private IEnumerator coStartItemEvent(Dictionary<int, List<CPlayer>> _dctItemListWithPlayers)
	{
		if (null == _dctItemListWithPlayers)
			yield break;

		foreach (KeyValuePair<int, List<CPlayer>> kvp in _dctItemListWithPlayers)
		{
			int itemIdx = kvp.Key;
			List<CPlayer> player = kvp.Value;

			if (null == player || 0 == player.Count)
				continue;
		}

		SingletonGO<GuiMGR>.Instance.DestroyUI(this.gameObject, 0);

		yield return null;
	}

	/// <summary>
	/// Returns the mana label object inside the player's HUD, or null for a null or bankrupt
	/// player.
	/// </summary>
	private GameObject GetUITarget(CPlayer player)
	{
		if (null == player)
			return null;

		if (player.IsBankrupted)
			return null;

		var hud = player.HudInstance.gameObject;
		if (null == hud)
			return null;

		return ComUtils.GetComponentInChildren<UILabel>(hud, "mana").gameObject;
	}
}
