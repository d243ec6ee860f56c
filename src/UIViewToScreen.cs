/*
 * Keeps a UI object over a world-space target. Each frame, the target position plus an offset is
 * projected to the screen with the current game camera, turned back into a world point with the UI
 * camera, and the object is parented under that UI camera and moved there. Init starts tracking
 * and schedules the object's destruction after 8 seconds.
 */
using UnityEngine;

public class UIViewToScreen : MonoBehaviour
{
    Camera _uiCam;
    private GameObject m_Target = null;
    private Vector3 vRevision = Vector3.zero;

    public void Init(GameObject _target, Vector3 _revision)
    {
        if (_target != null)
        {
            m_Target = _target;
        }
        
        vRevision = _revision;
        _uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
        gameObject.SetActive(true);
        Destroy(gameObject, 8.0f);
    }
        
    void Update()
    {
        if (_uiCam == null)
        {
            _uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
        }

        if (_uiCam != null && m_Target != null)
        {
            Vector2 targetScreenPos = SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint(m_Target.transform.position + vRevision);

            // The screen point is held in a Vector2, so its depth is dropped and
            // ScreenToWorldPoint receives z = 0.
            Vector3 worldPos = _uiCam.ScreenToWorldPoint(targetScreenPos);
            gameObject.transform.parent = _uiCam.transform;
            gameObject.transform.position = worldPos;
        }
    }
}
