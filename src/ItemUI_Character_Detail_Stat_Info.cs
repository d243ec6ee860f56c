/*
 * One stat row in a character detail view. SetComponent fills the serialized references by finding
 * children by name, and Init then resets the row to a plain value with an empty slider, hidden
 * arrows and blank change labels.
 */
using UnityEngine;

public class ItemUI_Character_Detail_Stat_Info : MonoBehaviour {
    public UILabel titleLabel;
    public UILabel statLabel;

    public UILabel currentRedStatLabel;
    public UILabel currentBlueStatLabel;
    public UILabel currentNonStatLabel;

    public UISlider currentStatSlider;

    public UISprite currentStatSprite;
    public UISprite currentRedSprite;
    public UISprite currentBlueSprite;



    /// <summary>
    /// Run from the inspector's context menu; each field is found by the child name given here, so
    /// renaming a child breaks that lookup.
    /// </summary>
    [ContextMenu("SetComponent")]
    public void SetComponent() {

        titleLabel = ComUtils.GetComponentInChildren<UILabel>(gameObject, "title");
        statLabel = ComUtils.GetComponentInChildren<UILabel>(gameObject, "stat");

        currentStatSlider = ComUtils.GetComponentInChildren<UISlider>(gameObject, "slider(stat)");
        currentStatSprite = ComUtils.GetComponentInChildren<UISprite>(gameObject, "foreground");
        currentRedSprite = ComUtils.GetComponentInChildren<UISprite>(gameObject, "sprite(red_arrow)");
        currentBlueSprite = ComUtils.GetComponentInChildren<UISprite>(gameObject, "sprite(blue_arrow)");
        currentRedStatLabel = ComUtils.GetComponentInChildren<UILabel>(gameObject, "stat(red)");
        currentBlueStatLabel = ComUtils.GetComponentInChildren<UILabel>(gameObject, "stat(blue)");
        currentNonStatLabel = ComUtils.GetComponentInChildren<UILabel>(gameObject, "stat(non)");
    }

    // 초기 진입
    public void Init(int currentStatValue, string statText = null) {
        // A null statText keeps the title already on the label.
        if (statText != null)
        {
            titleLabel.text = statText;
        }

        // The slider is only reset here; nothing in this class moves it afterwards.
        currentStatSlider.value = 0f;

        currentRedSprite.gameObject.SetActive(false);
        currentBlueSprite.gameObject.SetActive(false);
        currentNonStatLabel.gameObject.SetActive(false);

        currentRedStatLabel.text = string.Empty;
        currentBlueStatLabel.text = string.Empty;
        currentNonStatLabel.text = string.Empty;

        statLabel.text = currentStatValue.ToString();
    }
}
