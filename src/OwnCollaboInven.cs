/*
 * Same element type and 999-slot limit as OwnAdventureInven, set by Init(7).
 */
using UnityEngine;

public class OwnCollaboInven : Inventory<BaseInven, CUserAdventureInventory>
{
    public OwnCollaboInven()
    {
		Init( 7 );
	}
}
