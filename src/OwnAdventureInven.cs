/*
 * Inventory of CUserAdventureInventory entries; Init(7) allows 999 of them.
 */
using UnityEngine;

public class OwnAdventureInven : Inventory<BaseInven, CUserAdventureInventory>
{
    public OwnAdventureInven()
    {
		Init( 7 );
	}
}
