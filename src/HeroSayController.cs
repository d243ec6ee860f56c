/*
 * Shows a text bubble above a player by mapping the player's world position into the UI camera's
 * space on each late update. Init sets the target, text and height offset and shows the bubble.
 * LateUpdate then follows the target, hides the bubble when the target is not visible or is
 * inactive, and returns it to the pool once the target is null.
 */
using UnityEngine;

public sealed class HeroSayController : MonoBehaviour
{
    [SerializeField]
    GameObject root;

    [SerializeField]
    public UILabel m_UIText;

    [SerializeField]
    public UISprite m_Back;

    Camera m_UICamera;

    [SerializeField]
    Vector3 m_Height = new Vector3();

    CPlayer target = null;

    public bool Visible { set { root.SetActive(value); } }

    public void Init(CPlayer target, string text, float height = 0)
    {
        this.target = target;

        m_UIText.text = text;
        m_UICamera = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();

        // A height of 2 places the bubble at the target's position plus (0,2,0).
        m_Height = Vector3.up * height;

        root.SetActive(true);
        m_Back.UpdateAnchors();
    }

    void LateUpdate()
    {
        if (!root.activeSelf)
        {
            return;
        }

        if (m_UICamera == null)
        {
            m_UICamera = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
        }

        if (m_UICamera != null && target != null)
        {
            Camera cam = SingletonGO<CamMGR>.Instance.GetCurrentCam();

            if (cam != null && target.IsVisible)
            {
                // Casting to Vector2 drops the screen depth, so ScreenToWorldPoint gets a z of 0.
                Vector2 screenPoint = (Vector2)cam.WorldToScreenPoint(target.transform.position + m_Height);

                Vector3 pos = m_UICamera.ScreenToWorldPoint(screenPoint);

                gameObject.transform.parent = m_UICamera.transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.position = pos;
            }
        }

        if (target != null)
        {
            if (!target.IsVisible || !target.gameObject.activeSelf)
            {
                root.SetActive(false);
            }
        }

        if (target == null)
        {
            InGamePoolManager.Recycle(gameObject, 0);
        }
    }


}
