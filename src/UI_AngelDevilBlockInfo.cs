/*
 * Highlights one of two label pairs for a board block: base info Idx 102 turns both angel labels
 * yellow and both devil labels white, Idx 103 the reverse, and any other block, or null, leaves
 * colors as they are. Each array needs at least two labels.
 */
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;

public sealed class UI_AngelDevilBlockInfo : MonoBehaviour {

    [SerializeField]
    private UILabel[] angel;
    [SerializeField]
    private UILabel[] devil;

    public void Set(CBlock block)
    {
        if (block == null)
            return;
        if(block.GetBaseInfo().Idx == 102)
        {
            angel[0].color = Color.yellow;
            angel[1].color = Color.yellow;
            devil[0].color = Color.white;
            devil[1].color = Color.white;
        }
        else if(block.GetBaseInfo().Idx == 103)
        {
            angel[0].color = Color.white;
            angel[1].color = Color.white;
            devil[0].color = Color.yellow;
            devil[1].color = Color.yellow;
        }
    }
	
}
