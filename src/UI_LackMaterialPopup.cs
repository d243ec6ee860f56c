/// <summary>
/// 재료 부족 정보 팝업
/// </summary>

using UnityEngine;

public class UI_LackMaterialPopup : ViewController
{
    public UILabel tItemName;
    public UITexture tItemIcon;

    void Start()
    {
        SetValue();
    }

    /// <summary>
    /// 값 설정하기
    /// </summary>
    void SetValue()
    {
        // The item id is read from the UIUserData key "???"; if no such component exists, an empty
        // one is added and the conversion of its value decides the id.
        UIUserData userData = ComUtils.AddComponent<UIUserData>(gameObject);

        // 아이템 정보 가져오기
        int strongMaterialId = System.Convert.ToInt32(userData.GetValue("???"));        // 강화 정보 가져오기
        CResItemInfo resItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(strongMaterialId);       // 아이템 정보 가져오기

        // 타이틀 설정
        string itemName = SingletonGO<StrMGR>.Instance.GetString(resItem.NameStrIdx);
        tItemName.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 59), itemName, itemName);

        // 텍스쳐 입히기
        tItemIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItem.IconSpriteName);
    }
}
