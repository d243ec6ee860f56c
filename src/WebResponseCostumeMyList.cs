/*
 * Parses the owned costumes from the response value, drops those whose table entry has EquipChar
 * 3, and stores the rest in UserAccount.UserCostumeList.
 */
using UnityEngine;

public class WebResponseCostumeMyList {
    public CostumeInfo costumes;

    public static void Create(WebResponse.ResponseData source) {
        CostumeInfo costumeInfo = JsonUtility.FromJson<WebResponseCostumeMyList>(source.Value.ToString()).costumes;
        for (int i = 0; i < costumeInfo.current.Count; i++) {
            var costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeInfo.current[i].CostumeIdx);
            if (costumeData != null && costumeData.EquipChar == 3) {
                costumeInfo.current.RemoveAt(i);
                // Steps back so the entry shifted into slot i is checked: removing index 1 of
                // [A,B,C] puts C at 1.
                i--;
            }
        }
        SingletonGO<UserAccount>.Instance.UserCostumeList = costumeInfo.current;
    }
}
