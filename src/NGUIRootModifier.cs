/*
 * At start, sets the NGUI root's scaling style by market: Constrained for the Facebook game room,
 * ConstrainedOnMobiles for every other market.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class NGUIRootModifier : MonoBehaviour {

    public UIRoot targetUiRoot;

    // Use this for initialization
    void Start () {

        // With no root assigned, scaling is left untouched.
        if (targetUiRoot == null)
            return;

        if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.FacebookGameRoom)
        {
            // The style is written and the scale recomputed only when the active style differs.
            if (targetUiRoot.activeScaling != UIRoot.Scaling.ConstrainedOnMobiles)
            {
                targetUiRoot.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
                targetUiRoot.UpdateScale();
            }
        }
        else
        {
            if (targetUiRoot.activeScaling != UIRoot.Scaling.Constrained)
            {
                targetUiRoot.scalingStyle = UIRoot.Scaling.Constrained;
                targetUiRoot.UpdateScale();
            }
        }
    }

}
