/*
 * Shows a countdown popup turned a quarter turn. Init writes a fixed seconds value once, then
 * destroys the popup after five seconds plus the reverse tween. InitSecond instead lets Update
 * count the label down each second to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_EmergencyPopUp : MonoBehaviour
{
    public UILabel TimeLabel;
    public TweenPosition TweenPos;

    private int Second;
    private float TicToc;

    public void Init(int TimeMinutes)
    {
        transform.localEulerAngles = Vector3.back * 90f;
        // Minutes become seconds, so 3 shows 180.
        TimeLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 663), TimeMinutes * 60);
        StartCoroutine(HidePopUp());
    }

    private IEnumerator HidePopUp()
    {
        yield return new WaitForSeconds(5);
        TweenPos.PlayReverse();
        yield return new WaitForSeconds(TweenPos.duration);
        Destroy(this.gameObject);
    }

    public void InitSecond(int TimeSecond)
    {
        transform.localEulerAngles = Vector3.back * 90f;
        Second = TimeSecond;
    }

    void Update()
    {
        if (Second > 0)
        {
            if (TicToc >= 1f)
            {
                // Subtracting keeps the remainder, so 1.02 carries 0.02 forward.
                TicToc -= 1f;
                Second -= 1;
            }
            TimeLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 663), Second);
            TicToc += Time.deltaTime;
        }
    }
}
