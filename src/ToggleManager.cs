/*
 * Forwards user changes on NGUI toggles to callbacks. ToggleInfo hooks its toggle's change
 * notification on Start and passes each change to a UnityEvent that callers fill through AddEvent.
 * ToggleManager adds one callback to every ToggleInfo entry and sets a single toggle by index.
 */
using UnityEngine;
using UnityEngine.Events;

public class ToggleEvent : UnityEvent<UIToggle>
{

}

public class ToggleInfo : MonoBehaviour
{
    public UIToggle toggle;

    bool firstSkip;

    public ToggleEvent OnClickEvent;

    void Start()
    {
        EventDelegate.Add(toggle.onChange, OnClickChange);
    }

    public void AddEvent(UnityAction<UIToggle> callback)
    {
        if (OnClickEvent == null)
        {
            OnClickEvent = new ToggleEvent();
        }

        OnClickEvent.AddListener(callback);
    }

    public void OnClickChange()
    {
        // Reacts only when the toggle raising the change is this one, and ignores the first such
        // change, so listeners receive only the changes after it.
        if (UIToggle.current == toggle)
        {
            if (firstSkip == false)
            {
                firstSkip = true;
                return;
            }
            if (OnClickEvent != null)
                OnClickEvent.Invoke(toggle);
        }
    }

    public void Set(bool value, bool notify)
    {
        toggle.Set(value, notify);
    }
}

public class ToggleManager : MonoBehaviour
{
    public ToggleInfo[] info;

    public void AddEvent(UnityAction<UIToggle> callback)
    {
        for (int i = 0; i < info.Length; ++i)
        {
            info[i].AddEvent(callback);
        }
    }

    /// <summary>
    /// index must be within info, or the array access throws; notify defaults to true and is passed
    /// straight to UIToggle.Set.
    /// </summary>
    public void Set(int index, bool value, bool notify = true)
    {
        info[index].Set(value, notify);
    }
}
