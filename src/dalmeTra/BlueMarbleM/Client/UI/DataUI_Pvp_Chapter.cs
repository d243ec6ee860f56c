using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// The PvP chapter a map object of the PvP menu stands for: the chapter's ID (e.g.
    /// "CHAPTER_WORLDHERO") and its opening order, set from the chapter table when the menu is
    /// built and read back when the map is picked.
    /// </summary>
    public class DataUI_Pvp_Chapter : MonoBehaviour
    {
        public string m_ChapterId;
        public int m_ChapterOrderIdx;
    }
}
