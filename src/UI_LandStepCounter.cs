/*
 * Shows a one- or two-digit number using digit sprites and can keep it over a world point. ShowUI
 * picks the single-digit or double-digit transform from the digit count and names each sprite
 * after its digit. The overload that takes a position also activates the object and starts a
 * coroutine that places it through the UI camera. HideUI and ReCycle both clear the target and
 * stop coroutines before hiding the object or passing it to Recycle.
 */
using UnityEngine;
using System.Collections;
using UnityHelper;

public class UI_LandStepCounter : MonoBehaviour
{
    public Transform TrDigit0;
    public Transform TrDigit10;
    public UISprite SprDigit0_0;
    public UISprite SprDigit10_0;
    public UISprite SprDigit10_10;

    [SerializeField]
    private Vector3 targetPosition = Vector3.negativeInfinity;

    public void ShowUI(int count)
    {
        if (TrDigit10 != null && TrDigit0 != null)
        {
            // For 27, the ones sprite becomes "number_07" and the tens sprite "number_02". A
            // single digit such as 4 uses only the single-digit sprite, "number_04".
            bool B_Ten = (ComUtils.GetDigits(count) > 1);
            TrDigit0.gameObject.SetActive(!B_Ten);
            TrDigit10.gameObject.SetActive(B_Ten);

            if (B_Ten)
            {
                SprDigit10_0.spriteName = "number_0" + (count % 10);
                SprDigit10_10.spriteName = "number_0" + (count / 10 % 10);
            }
            else
            {
                SprDigit0_0.spriteName = "number_0" + (count % 10);
            }
        }
    }

    public void ShowUI(int count, Vector3 targetPosition)
    {
        // Stops any earlier placement coroutine before the target is replaced.
        StopAllCoroutines();
        this.targetPosition = targetPosition;

        if (TrDigit10 != null && TrDigit0 != null)
        {
            bool B_Ten = (ComUtils.GetDigits(count) > 1);
            TrDigit0.gameObject.SetActive(!B_Ten);
            TrDigit10.gameObject.SetActive(B_Ten);

            if (B_Ten)
            {
                SprDigit10_0.spriteName = string.Format("number_0{0}", count % 10);
                SprDigit10_10.spriteName = string.Format("number_0{0}", count / 10 % 10);
            }
            else
            {
                SprDigit0_0.spriteName = string.Format("number_0{0}", count % 10);
            }
        }

        gameObject.SetActive(true);

        if (this.targetPosition != Vector3.negativeInfinity)
        {
            StartCoroutine(UpdatePosition());
        }
    }

    private IEnumerator UpdatePosition()
    {
        Camera uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();

        // When Config.Zoom is 0, the position is set once. Otherwise it is re-projected every
        // frame so the counter follows camera movement.
        if (Config.Zoom == 0)
        {
            Vector2 monitorPos = (Vector2)SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint(targetPosition);
            Vector3 scrPos = uiCam.ScreenToWorldPoint(monitorPos);
            // The transform is reset before the new position is applied on every placement.
            gameObject.ResetTransform();
            gameObject.SetPosition(scrPos);
        }
        else
        {
            while (true)
            {
                if (targetPosition == Vector3.negativeInfinity)
                {
                    break;
                }

                Vector2 monitorPos = (Vector2)SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint(targetPosition);
                Vector3 scrPos = uiCam.ScreenToWorldPoint(monitorPos);
                gameObject.ResetTransform();
                gameObject.SetPosition(scrPos);

                yield return null;
            }
        }
    }

    public void HideUI()
    {
        ResetUpdatePosition();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the target and stops placement before handing the object to Recycle.
    /// </summary>
    public void ReCycle()
    {
        ResetUpdatePosition();
        gameObject.Recycle();
    }

    private void ResetUpdatePosition()
    {
        targetPosition = Vector3.negativeInfinity;
        StopAllCoroutines();
    }
}
