/*
 * Each LateUpdate projects the target's position, raised 8 units, through the current camera into
 * screen space. It maps that point back through the UI camera, then parents this object under the
 * UI camera at the result.
 */
using UnityEngine;

/// <summary>
/// UI를 월드 좌표에 설정.
/// </summary>
public class UI_ToWorldPos : MonoBehaviour
{
    private Transform m_Target = null;
    private Camera m_uiCam = null;

    private Vector3 m_vRevision = Vector3.up * 8f;

    public void Set(Transform target)
    {
        // The UI camera is fetched only on the first Set and kept after that.
        if (m_uiCam == null)
        {
            m_uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
        }

        m_Target = target;
    }

    void LateUpdate()
    {
        if (m_uiCam != null && m_Target != null)
        {
            Vector2 TargetScreenPos = SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint(m_Target.position + m_vRevision); // 맵 이펙트 보정 수치.
            Vector3 TargetWorldPos = m_uiCam.ScreenToWorldPoint(TargetScreenPos); // UI
            
            gameObject.transform.parent = m_uiCam.transform;
            gameObject.transform.position = TargetWorldPos;
        }
    }
}
