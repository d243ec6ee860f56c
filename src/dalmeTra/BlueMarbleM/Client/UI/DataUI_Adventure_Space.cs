using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// The data of one adventure slot of the adventure menus (space, ruins, time), kept on the
    /// slot's object: the adventure index (set on the slot, matched against the server's list) and
    /// what the server last sent for it (type, state, seconds to the next opening, travel time in
    /// seconds). The slot hands it to the start popup.
    /// </summary>
    public class DataUI_Adventure_Space : MonoBehaviour
    {
        public int m_AdventureIdx;
        public int m_AdventureType;
        public int m_State;
        public int m_NextOpenTime;
        public int m_TravelTime;
    }
}
