/*
 * A building kind with no behavior beyond CBuildingBase; Create<CHotel> gives it a resource name.
 */
using UnityEngine;

public class CHotel : CBuildingBase
{
    public CHotel()
        : base()
    {

    }
}
