using UnityEngine;

public sealed class UI_LandBalloonMessage : MonoBehaviour
{
	[Space]
	public UILabel m_Text;
	public UISprite m_Balloon;
	public GameObject m_Target;

    [Space]
    /***********************************/
    [Header("[ 메시지를 붙일 높이 ]")]
	[Tooltip("시작지점의 메시지를 붙일 높이(0 = 해당 객체의 원점, +x = 더 높게, -x = 더 낮게)")]
	public float heightStartPoint = 0f;

	[Tooltip("유적의 메시지를 붙일 높이(0 = 해당 객체의 원점, +x = 더 높게, -x = 더 낮게)")]
	public float heightHistoricSite = 0f;
                                                     
	[Tooltip("무인도의 메시지를 붙일 높이(0 = 해당 객체의 원점, +x = 더 높게, -x = 더 낮게)")]
	public float heightIsland = 0f;

	[Tooltip("우주여행의 메시지를 붙일 높이(0 = 해당 객체의 원점, +x = 더 높게, -x = 더 낮게)")]
	public float heightSpaceTravel = 0f;

    /***********************************/

    [Space]
    // No height equals NaN, so Update places the balloon on every frame, at any height, and it
    // follows its land as the camera moves.
    private Vector3 prevHeight = new Vector3(float.NaN, float.NaN, float.NaN);

    private int landBlockEventType = -1;
	private GameObject objView = null;
	private Camera _uiCam = null;
	private int mCurrentID; // 객체 풀링 식별자

	public void Init(GameObject _target, int _id, int _type = -1)
	{
        if (_target != null)
            m_Target = _target;

		mCurrentID = _id;

		_uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();

		landBlockEventType = _type;

		objView = transform.Find("Texture").gameObject;
		objView.SetActive(false);
	}

    public void SetUI(string _text, bool isShortDetail = false)
    {
        m_Text.text = _text;
        m_Balloon.spriteName = isShortDetail ? "img_event_skillname_bg" : "img_event_name_Bg";
    }
	
	void Update()
	{
		if (_uiCam == null)
		{
			_uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
		}
                
		if (_uiCam != null && m_Target != null)
		{
			if (objView.activeInHierarchy == false)
			{
				objView.SetActive(true);
			}

			// 처음 한번만 값을 넣음. -> 게임 시작 시 밸런스 튜닝툴에서 설정한 높이로 결정, 그러므로 게임중에 값을 변경하는 동작을 해야할 경우 중간에 튜닝을해도 나오지 않음.
			var _height = GetHeight(landBlockEventType);
			if (prevHeight != _height)
			{
				Vector3 vTempHeight = m_Target.transform.position + _height;
				Vector3 vScreenPos = (Vector2)SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint(vTempHeight);
				Vector3 vPointWorld = _uiCam.ScreenToWorldPoint(vScreenPos);
				gameObject.transform.parent = _uiCam.transform;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.position = vPointWorld;
			}
		}
	}

	/// <summary>
	/// Types 1 to 4 select the inspector height; any other type, including the default -1, gives
	/// Vector3.up, which is one unit.
	/// </summary>
	private Vector3 GetHeight(int landBlockEventType)
	{
		Vector3 result = Vector3.up;

		switch (landBlockEventType)
		{
			case 1: result *= heightStartPoint; break;
			case 2: result *= heightHistoricSite; break;
			case 3: result *= heightIsland; break;
			case 4: result *= heightSpaceTravel; break;
		}

		return result;
	}

	/// <summary>
	/// An _id of 0 always recycles; any other id recycles only if it matches the one given to Init,
	/// so a stale call cannot return an object that has been reused.
	/// </summary>
	public void RecycleObject(int _id = 0)
	{
		if (_id == 0 || _id == mCurrentID)
		{
			// 객체를 에셋 번들에서 받아온 (Deactive 상태) 는 가비지에 담는다.
			// enable = false로 있을경우 다시 보여줄때만 SetActive = true
			// 이미 false 되어있을경우 gameObject.SetActive(true); 를 해주지 않는한 보이지 않지만 수행은 함, 풀매니져가 보여주라는 행위를 하지 않아서 보여지진 않음
			// 풀매니저가 보관하는건 gameObject.SetActive(false);됨으로 풀링매니저로 다시 객체를 받아오려면 gameObject.SetActive(true);를 해주어야 보여줄 수 있다.
			// 해당되는 객체의 경우 풀링 사용으로 인해 Recycle 해준다.
			InGamePoolManager.Recycle(gameObject, 0f);
		}
	}
}
