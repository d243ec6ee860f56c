/*
 * A building kind with no behavior beyond CBuildingBase; Create<CLogistics> gives it a resource
 * name.
 */
using UnityEngine;

public class CLogistics : CBuildingBase
{
    public CLogistics()
        : base()
    {

    }
}
