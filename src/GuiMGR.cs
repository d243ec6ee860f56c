using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;
using static dalmeTra.BlueMarbleM.Client.Global;

/// <summary>
/// The GUI manager: loads, places and removes UI objects, keeps the game UI put up last, counts the
/// popups that run an auto timer, and writes money for the labels.
/// </summary>
public sealed class GuiMGR : SingletonGO<GuiMGR>
{
    /// <summary>
    /// The game UI loaded last; a turn that moves on closes it (DestoryActiveUI).
    /// </summary>
    private GameObject m_ActiveUI;

    /// <summary>
    /// Popups whose auto timer is running (GameUIPopupWithAuto).
    /// </summary>
    private int m_TimerPopupCount;

    private static readonly string[] UNITS = { "", "K", "M", "B", "T" };

    /// <summary>
    /// Money for a label: shortened to three figures and a unit (12.3K, 4.56M) when unit is set,
    /// else in full with thousands separators.
    /// </summary>
    public string numberToStr(long number, bool unit = true)
    {
        if (!unit)
            return NumberToStrComma(number);

        double value = System.Math.Abs((double)number);
        int idx = 0;
        while (value >= 1000.0 && idx < UNITS.Length - 1)
        {
            value /= 1000.0;
            idx++;
        }

        if (idx == 0)
            return number.ToString();

        string format = (value >= 100.0) ? "0" : (value >= 10.0) ? "0.#" : "0.##";
        return ((number < 0) ? "-" : "") + value.ToString(format) + UNITS[idx];
    }

    /// <summary>
    /// As numberToStr, with a space before the unit or between the thousands.
    /// </summary>
    public string numberToStrSpace(long number, bool unit = true)
    {
        if (!unit)
            return NumberToStrComma(number).Replace(',', ' ');

        string text = numberToStr(number, true);
        int last = text.Length - 1;
        return (last > 0 && char.IsLetter(text[last])) ? text.Substring(0, last) + " " + text.Substring(last) : text;
    }

    public string NumberToStrComma(long number)
    {
        return number.ToString("#,0");
    }

    public UIRoot GetRoot()
    {
        // The active scene's UI root; the persistent ones (PersistentUI's) only when the scene has none.
        UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        foreach (UIRoot root in UIRoot.list)
            if (root != null && root.gameObject.scene == scene)
                return root;

        if (UIRoot.list.Count > 0)
            return UIRoot.list[0];

        return FindObjectOfType<UIRoot>();
    }

    /// <summary>
    /// Loads a UI prefab under parent at the given local position and scale, on the named layer.
    /// </summary>
    public GameObject LoadUI(string assetBundleName, string assetName, Transform parent, Vector3 position, Vector3 scale, string layerName)
    {
        var path = Utility.CombinePath(assetBundleName, assetName);
        GameObject ui = AssetBundleManagerExtensions.LoadAndInstantiate(path, assetName, parent);
        if (ui == null)
            return null;

        ui.transform.localPosition = position;
        ui.transform.localScale = scale;
        if (!string.IsNullOrEmpty(layerName))
            ui.SetLayer(LayerMask.NameToLayer(layerName), true);

        return ui;
    }

    /// <summary>
    /// Loads a game UI prefab (of the game UI's bundle, as the other game screens) under parent, names the object,
    /// and keeps it as the active UI.
    /// </summary>
    public GameObject LoadGameUI(string assetName, string objectName, Transform parent)
    {
        GameObject ui = AssetBundleManagerExtensions.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Game, assetName, parent);
        if (ui != null)
        {
            if (!string.IsNullOrEmpty(objectName))
                ui.name = objectName;

            m_ActiveUI = ui;
        }

        return ui;
    }

    /// <summary>
    /// Loads a UI prefab of a bundle that groups several (as ViewControllerMGR's LoadAndInstantiateGroup) without
    /// waiting, places it under parent and hands it to callback.
    /// </summary>
    public void LoadAndInstantiateGroup(string assetBundleName, string assetName, Transform parent, Vector3 position, Vector3 scale, UnityAction<GameObject> callback)
    {
        AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName, parent, (GameObject instance) =>
        {
            if (instance != null)
            {
                instance.transform.localPosition = position;
                instance.transform.localScale = scale;
            }

            if (callback != null)
                callback(instance);
        });
    }

    public void DestroyUI(GameObject ui, float delay = 0.0f)
    {
        if (ui == null)
            return;

        if (ui == m_ActiveUI)
            m_ActiveUI = null;

        Destroy(ui, delay);
    }

    public void DestroyLobbyUIPopup(GameObject popup)
    {
        DestroyUI(popup);
    }

    /// <summary>
    /// Closes the game UI that is up, if any.
    /// </summary>
    public void DestoryActiveUI()
    {
        if (m_ActiveUI != null)
            Destroy(m_ActiveUI);

        m_ActiveUI = null;
    }

    /// <summary>
    /// Hides the MainUIPopUp that is shown.
    /// </summary>
    public void hideMainUIPopup()
    {
        MainUIPopUp popup = FindObjectOfType<MainUIPopUp>();
        if (popup != null)
            popup.gameObject.SetActive(false);
    }

    public void AddTimerPopup()
    {
        m_TimerPopupCount++;
    }

    public void RemoveTimerPopup()
    {
        if (m_TimerPopupCount > 0)
            m_TimerPopupCount--;
    }

    /// <summary>
    /// Forgets the UI state at a scene change; release also destroys the active UI.
    /// </summary>
    public void Reset(bool release)
    {
        if (release)
            DestoryActiveUI();

        m_ActiveUI = null;
        m_TimerPopupCount = 0;
    }
}
