/*
 * Four costume entry lists: current, created, updated and deleted ones.
 */
using System.Collections.Generic;

[System.Serializable]
public class CostumeInfo {
    public List<CostumeListData> current;
    public List<CostumeListData> created;
    public List<CostumeListData> updated;
    public List<CostumeListData> deleted;
}
