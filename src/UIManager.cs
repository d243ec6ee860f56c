/*
 * Opens the shared popup: instantiates the UI_CommonPopup_out prefab under the given parent, moves
 * it to the PopupUI layer, makes it the top view controller, then sets the title, text and
 * OK/cancel callbacks before returning it.
 */
using UnityEngine;
using System.Text;
using UnityHelper;

public static class UIManager
{
    /// <summary>
    /// NameToLayer yields the layer index, or -1 if no layer has that name.
    /// </summary>
    public static int PopUpLayerMask = LayerMask.NameToLayer("PopupUI");
    private static StringBuilder builder = new StringBuilder();

    public static class OnlyTitle
    {
        public static UI_CommonPopup AlertDialog(string title, string text, Transform parent, UI_CommonPopup.DelOk callbackOk, UI_CommonPopup.DelCancel callbackCancel)
        {
            StringBuilderExtensions.Clear(builder);
            string alert = Utility.CombinePath("ui", "UI_CommonPopup_out");
            GameObject obj = ResourceManager.LoadAndInstantiate(alert, parent, false, string.Empty);
            obj.SetLayer(PopUpLayerMask, true);
            UI_CommonPopup ui_alert = obj.GetComponent<UI_CommonPopup>();
            if (ui_alert != null)
            {
                ViewControllerMGR.SetTopViewController(ui_alert);
                ui_alert.Init(title, text);
                // Only the OK and cancel delegates are supplied; the third delegate is null and
                // the three string arguments are empty.
                ui_alert.InitDelegate(callbackOk, callbackCancel, null, string.Empty, string.Empty, string.Empty);
                ui_alert.Intent = null;
                ui_alert.OnIntentResultCallBack = null;
                return ui_alert;
            }
            return null;
        }
    }
}
