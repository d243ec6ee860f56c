/*
 * Server and resolution picker. It starts hidden. Clicked UIServerItems report through
 * OnItemClick, which records the server name. OnOk hides the picker, sets the game server mode
 * whose enum name matches the active item, and hands control to the logo scene controller. The
 * resolution buttons switch to fixed full-screen sizes and show the size in a label.
 */
using dalmeTra.BlueMarbleM.Client;
using System;
using UnityEngine;
using UnityHelper;

public sealed class UISelectServer : BaseMonoBehaviour
{
    [SerializeField]
    private LogoSceneController controller;
    [SerializeField]
    private GameObject itemPrefab;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private GameObject button;
    [SerializeField]
    private GameObject button480;
    [SerializeField]
    private GameObject button720;
    [SerializeField]
    private GameObject button1080;
    [SerializeField]
    private UILabel resolutionLabel;
    private UIServerItem activeServerItem;

    private void Awake()
    {
        // Hidden at wake, so the picker has to be activated from outside to appear.
        gameObject.SetActive(false);
    }

    private void Start()
    {
        UpdateResolutionText();
    }

    private void UpdateResolutionText()
    {
        resolutionLabel.text = string.Format("Screen = {0} x {1}   pri Safe Area = {2} x {3}", Screen.width, Screen.height, Screen.safeArea.width, Screen.safeArea.height);
    }

    private void CreateServerItem(string name)
    {
        // The enum's Max entry is skipped, so it never becomes a selectable item.
        if (name.Equals(AppSettings.eGameServerKind.Max.ToString()))
        {
            return;
        }
        GameObject target = UnityEngine.Object.Instantiate<GameObject>(itemPrefab);
        target.SetParent(grid.transform);
        target.ResetTransform();
        UIServerItem component = target.GetComponent<UIServerItem>();
        component.Set(name);
        target.SetActive(true);
        // The first created item stays active until a click replaces it, so OnOk has a server even
        // with no click.
        if (activeServerItem == null)
        {
            activeServerItem = component;
        }
    }

    public void OnOk()
    {
        SetActive(false);
        // Matching is by enum name; with no match, gameServerMode keeps its old value.
        foreach (AppSettings.eGameServerKind kind in Enum.GetValues(typeof(AppSettings.eGameServerKind)))
        {
            if (kind.ToString().Equals(activeServerItem.ServerName))
            {
                AppSettings.Instance.gameServerMode = kind;
                break;
            }
        }
        controller.Action();
    }

    public void OnItemClick(UIServerItem item)
    {
        if (activeServerItem != null)
        {
            // Only the previous item's highlight is cleared; the clicked item turns its own
            // highlight on before calling here.
            activeServerItem.Highlight = false;
        }
        activeServerItem = item;
        AppSettings.Instance.ServerName = this.activeServerItem.ServerName;
    }

    public void OnClick480()
    {
        Screen.SetResolution(800, 480, true);
        resolutionLabel.text = string.Format("{0} x {1}", 800, 480);
    }

    public void OnClick720()
    {
        Screen.SetResolution(1280, 720, true);
        resolutionLabel.text = string.Format("{0} x {1}", 1280, 720);
    }

    public void OnClick1080()
    {
        // 0x780 by 0x438 is 1920 by 1080.
        Screen.SetResolution(0x780, 0x438, true);
        resolutionLabel.text = string.Format("{0} x {1}", 0x780, 0x438);
    }
}
