/*
 * Floating info card for an item. Init fills the icon, the grade-coloured name and the
 * description, schedules the card's own destruction after destroyTime seconds, and caches the UI
 * camera.
 */
using UnityEngine;

public class UI_OopartsText : MonoBehaviour
{
    public UITexture m_Icon;
    public UILabel m_OopartsName;
    public UILabel m_Detail;

    public GameObject m_Target;
    private UnityEngine.Camera m_UICamera;

    public void Init(GameObject target, int grade, string iconName, string oopartsName, string description, float destroyTime)
    {
        m_Target = target;

        m_Icon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(iconName);
        m_OopartsName.text = oopartsName;
        m_OopartsName.color = ComUtils.GetColorCodeByGrade(grade);
        m_Detail.text = description;

        Destroy(gameObject, destroyTime);
        m_UICamera = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
    }

    public void Update()
    {
        if (m_Target != null && m_UICamera != null)
        {
            // Projects a point 2 units above the target to screen space, then into UI camera
            // space. Y is capped at 0.7 so the card stays below that height, and scale is reset
            // after reparenting.
            Vector2 uiPoint = SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint(m_Target.transform.position + Vector3.up * 2);
            Vector3 pos = m_UICamera.ScreenToWorldPoint(uiPoint);

            if (pos.y > 0.7f)
                pos.y = 0.7f;

            gameObject.transform.parent = m_UICamera.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.position = pos;
        }
    }
}
