/*
 * A building kind with no behavior beyond CBuildingBase; Create<CBuilding> gives it a resource
 * name.
 */
using UnityEngine;

public class CBuilding : CBuildingBase
{
    public CBuilding()
        : base()
    {

    }
}
