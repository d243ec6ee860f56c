/*
 * A building kind with no behavior beyond CBuildingBase; Create<CLandmark> gives it a resource
 * name.
 */
using UnityEngine;

public class CLandmark : CBuildingBase
{
    public CLandmark()
        : base()
    {

    }
}
