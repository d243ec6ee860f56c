/*
 * Pooled floating label that shows a signed money change above a world target and returns itself
 * to the pool after 1.5 s. Init sets the text and restarts the timer. LateUpdate keeps the balloon
 * over the target by projecting through the game camera and then the UI camera.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class UI_MoneyBalloon : MonoBehaviour
{
    public UISprite m_Balloon;
    public UILabel payType;
    public UILabel m_Money;

    private Transform m_Target;
    private UnityEngine.Camera m_uiCam;
    /// <summary>
    /// World-space offset that places the balloon 8 units above the target.
    /// </summary>
    private Vector3 m_vRevision = Vector3.up * 8f;
    private Coroutine coroutine = null;
    private UnityAction onFinishedCallback;

    private string moneyDownSprite = "back_mmoney_down";
    private string moneyUpSprite = "back_mmoney_up";

    public void Init(long money, int stringId, Transform target, UnityAction onFinishedCallback)
    {
        this.onFinishedCallback = onFinishedCallback;

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        if (m_uiCam == null)
            m_uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();

        Set(money, stringId, target);

        // Stops any pending timer, so a reused balloon gets a fresh 1.5 s and is recycled only
        // once.
        if (coroutine != null)
            StopCoroutine(coroutine);        

        coroutine = StartCoroutine(WaitRecycle(1.5f));
    }

    IEnumerator WaitRecycle(float time)
    {
        yield return new WaitForSeconds(time);

        // The finished callback runs after the object is already back in the pool.
        InGamePoolManager.Recycle(gameObject);
        coroutine = null;

        if (onFinishedCallback != null)
            onFinishedCallback.Invoke();
    }

    public void Set(long money, int stringId, Transform target)
    {
        m_Target = target;

        payType.text = (stringId != 0) ? SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, stringId) : string.Empty;

        // Formats the absolute value, and the sign is added below. Zero falls into the else branch
        // and is shown with a minus.
        var value = SingletonGO<GuiMGR>.Instance.numberToStr((money > 0) ? money : money * (-1L));

        if (money > 0)
        {
            m_Money.text = string.Format("+{0}", value);
            m_Balloon.spriteName = moneyDownSprite;
        }
        else
        {
            m_Money.text = string.Format("-{0}", value);
            m_Balloon.spriteName = moneyUpSprite;
        }
    }

    void LateUpdate()
    {
        if (m_uiCam != null)
        {
            if (m_Target != null)
            {
                // The target point plus the offset goes to screen space through the game camera,
                // then back to world space through the UI camera. Running in LateUpdate uses the
                // target's position after this frame's Update calls.
                Vector2 uiPoint = SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint(m_Target.position + m_vRevision);
                Vector3 pos = m_uiCam.ScreenToWorldPoint(uiPoint);
                gameObject.transform.parent = m_uiCam.transform;
                gameObject.transform.position = pos;
            }
        }
    }
}
