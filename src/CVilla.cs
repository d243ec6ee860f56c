/*
 * A building kind with no behavior beyond CBuildingBase; Create<CVilla> gives it a resource name.
 */
using UnityEngine;

public class CVilla : CBuildingBase
{
    public CVilla()
        : base()
    {

    }
}
