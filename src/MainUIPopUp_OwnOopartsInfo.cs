/*
 * Popup for an owned oopart whose init and button handlers are empty; only closing works, by
 * handing the object back to GuiMGR.
 */
using UnityEngine;

public class MainUIPopUp_OwnOopartsInfo : MonoBehaviour {
    public void Init() {
    }

    public void onClickEnchantButton() {
    }

    public void onClickEquipButton() {
    }

    /// <summary>
    /// Closes through GuiMGR's lobby popup removal rather than destroying the object directly.
    /// </summary>
    public void onClickClose() {
        SingletonGO<GuiMGR>.Instance.DestroyLobbyUIPopup(gameObject);
    }
}
