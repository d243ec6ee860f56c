using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;

public class UI_2DBalloon : MonoBehaviour
{
    public UILabel m_Text;
    public GameObject m_Target;

    Camera _uiCam;

    /// <summary>
    /// x and y shift the balloon from the target's world position; _target must not be null,
    /// because it is used for parenting.
    /// </summary>
    public void Init(GameObject _target, string _text, int x, int y, bool _set_destory_time = true)
    {
        if (_target != null)
            m_Target = _target;

        m_Text.text = _text;

        _uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
        if (_set_destory_time == true)
        {
            // Without an explicit false, the balloon removes itself after 8 seconds.
            Destroy(gameObject, 8f);
        }

        if (_uiCam == null)
            _uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();

        gameObject.transform.parent = _target.transform;
        gameObject.transform.localScale = Vector3.one;

        // x and y are used as a local offset under the target itself, with z
        // fixed at 1.
        transform.localPosition = new Vector3(x, y, 1);
    }
}
