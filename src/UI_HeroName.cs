/*
 * Keeps a name label over a world object, projecting the target's position plus a height offset
 * from the game camera into the UI camera on every frame. setTurn appends a turn number to the
 * name given to Init.
 */
using UnityEngine;

public class UI_HeroName : MonoBehaviour {

	public UILabel m_Text;
	public GameObject m_Target;
        private GameObject objView = null;
	private Camera _uiCam = null;
	private string strText;

	private Vector3 m_Height = new Vector3(0f, 0f, 0f);

	public void Init(GameObject _target, string _text, float height = 0f)
	{
		if (_target != null) m_Target = _target;

		strText = _text;
		m_Text.text = strText;

		_uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
		// objView is assigned only here, so Init must run before Update reaches its target branch.
		objView = base.transform.Find("Texture").gameObject;
		objView.SetActive(false);

		m_Height = Vector3.up * height;
	}

	public void setTurn(int turn) 
	{
		m_Text.text = strText + " " + turn;
	}

	void Update()
	{
		if (_uiCam == null)
		{
			_uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
		}

		if (_uiCam != null && m_Target != null)
		{

			if (!objView.activeInHierarchy)
			{
				objView.SetActive(true);
			}

			Camera currCam = SingletonGO<CamMGR>.Instance.GetCurrentCam();
			if (currCam != null)
			{
				// The Vector2 cast drops the screen depth, so the UI camera unprojects the point
				// at z 0.
				Vector3 vScreenPos = (Vector2)SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint(m_Target.transform.position + m_Height);
				Vector3 vPointWorld = _uiCam.ScreenToWorldPoint(vScreenPos);
				this.gameObject.transform.parent = _uiCam.transform;
				this.gameObject.transform.localScale = Vector3.one;
				this.gameObject.transform.position = vPointWorld;
			}
		}
	}
}
