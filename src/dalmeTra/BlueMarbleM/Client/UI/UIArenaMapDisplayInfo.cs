using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// A row of the arena list of the PvP guide: the common item widgets plus the two title
    /// objects it switches between, the map's name and the arena's name.
    /// </summary>
    public sealed class UIArenaMapDisplayInfo : UIItemDisplayInfo
    {
        [Space]
        public GameObject mapName;
        public GameObject arenaName;
    }
}
