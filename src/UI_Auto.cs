/*
 * Toggles auto play from a button and keeps its icon and an on-screen alarm in step. OnClickAuto
 * flips isOn only while a game is playing, updates the display through ShowAutoMode and sends
 * PacketSend.AutoPlay; ShowAutoMode changes only local state and UI, so it can also be called to
 * mirror a state without sending anything.
 */
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client;

public sealed class UI_Auto : MonoBehaviour
{
    private const string ICON_ONPLAY = "btn_right_auto_on";
    private const string ICON_ONSTOP = "btn_right_auto_off";

    public UISprite Icon;
   
    public GameObject On;
    public bool isOn;

	public delegate void evEndAutoPlay();
	public evEndAutoPlay OnEndAutoPlay;

    private GameObject UI_AutoAlarm;
    private UIButton m_AlarmBTN;
    private EventDelegate AutoAlarmClick;

    void Start()
    {
        Icon.spriteName = ICON_ONSTOP;
        isOn = false;
    }

    public void OnClickAuto()
    {
        if (GameController.Instance.IsGamePlaying == false)
            return;

		isOn = !isOn;
        ShowAutoMode(isOn);

		PacketSend.AutoPlay();
		
		// When auto turns on during the user's own turn, a popup that supports auto has its auto
		// timer restarted.
		if (isOn && GameController.Instance.CurrentPlayer.IsUserPlayer)
        {
            var topVC = SingletonGO<ViewControllerMGR>.Instance.GetTopViewController();
            if (topVC is GameUIPopupWithAuto)
            {
                var autoPopup = (GameUIPopupWithAuto)topVC;
                autoPopup.ResetAutoTime();
            }
        }
    }

    public void ShowAutoMode(bool _bShow)
    {
		isOn = _bShow;

        Debug.Log("ShowAutoMode : " + _bShow);
        if (_bShow)
        {
            Icon.spriteName = ICON_ONPLAY;

            // Any earlier alarm is destroyed before a new one loads; the new one arrives through
            // the load callback, which wires its Texture button back to OnClickAuto, so tapping
            // the alarm toggles auto off again.
            if (UI_AutoAlarm != null)
                SingletonGO<GuiMGR>.Instance.DestroyUI(UI_AutoAlarm);

            SingletonGO<GuiMGR>.Instance.LoadAndInstantiateGroup(AssetBundlePathes.Ui_Prefab_Game, "UI_AutoAlarm", GameCommon.Anchor_BottomCenter, new Vector3(0, 150, -350), Vector3.one,
                new UnityEngine.Events.UnityAction<GameObject>((GameObject instance) =>
                {
                    UI_AutoAlarm = instance;
                    if (UI_AutoAlarm != null)
                    {
                        m_AlarmBTN = ComUtils.GetComponentInChildren<UIButton>(UI_AutoAlarm, "Texture");
                        AutoAlarmClick = new EventDelegate(this, "OnClickAuto");
                        m_AlarmBTN.onClick.Add(AutoAlarmClick);
                    }
                }));
        }
        else
        {
            // Turning off hides On, notifies OnEndAutoPlay subscribers and removes the alarm.
            On.SetActive(false);
            Icon.spriteName = ICON_ONSTOP;
			if (OnEndAutoPlay != null)
			{
				OnEndAutoPlay();
			}

            if (UI_AutoAlarm != null)
                SingletonGO<GuiMGR>.Instance.DestroyUI(UI_AutoAlarm);
        }
    }
}
