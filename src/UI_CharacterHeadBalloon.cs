/*
 * Shows a speech balloon over a world object, drawn under the UI camera. Init sets the text, sizes
 * the balloon and starts the dot animation. It can also schedule self-destruction after one
 * second. Each frame, Update projects the target's position plus an upward offset through the game
 * camera into UI space. DotBlinkRoutine lights one dot at a time in a loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_CharacterHeadBalloon : MonoBehaviour
{
	public UISprite m_Balloon;
    public UISprite m_Arrow;
    public UILabel m_Text;

	public GameObject m_Target;

	/// <summary>
	/// World-space offset of 6 units above the target, so the balloon sits over its head.
	/// </summary>
	Vector3 m_vRevision = Vector3.up * 6f;

	Camera _uiCam;

    public CPlayer.eBaloonType m_BaloonType;

    public List<GameObject> dotList;

    public float dotBlinkTime = 0;

    public void Init( GameObject _target, CPlayer.eBaloonType type, string _text, bool _set_destory_time = true )
    {
		// A null target keeps any target already assigned in the inspector.
		if( _target != null )
		{
        	m_Target = _target;
		}

        m_BaloonType = type;

        m_Text.text = _text;
        // Adds 30 units of padding around the label width.
        m_Balloon.width = m_Text.width + 30;

		_uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();

		if( _uiCam != null && transform.parent != _uiCam.transform )
		{
			transform.parent = _uiCam.transform;
			transform.localScale = Vector3.one;
		}

		// The text stays hidden until Update has both a camera and a target to place it with.
		m_Text.gameObject.SetActive( false );

		if( _set_destory_time == true ) Destroy( gameObject, 1f );

        if(_uiCam == null)
        {
            _uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
        }

        StartCoroutine(DotBlinkRoutine());
    }

    private void Update()
    {
		// Retried every frame because the UI camera may not exist yet when Init runs.
		if( _uiCam == null ) _uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();

		if( _uiCam != null && m_Target != null )
        {
			if( m_Text.gameObject.activeInHierarchy == false ) m_Text.gameObject.SetActive( true );

			// Converts world to screen with the game camera, then screen to world with the UI
			// camera. This lets a UI object follow a scene object. Reparenting each frame keeps it
			// under the current UI camera.
			Vector2 _p = SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint( m_Target.transform.position + m_vRevision );
			Vector3 _pos = _uiCam.ScreenToWorldPoint( _p );
			gameObject.transform.parent = _uiCam.transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.position = _pos;
		}
    }

	public void Release()
	{
		Destroy( gameObject );
	}

    IEnumerator DotBlinkRoutine()
    {
        // A non-positive interval falls back to one second per dot.
        if (dotBlinkTime <= 0)
        {
            dotBlinkTime = 1f;
        }

        if(dotList == null || dotList.Count == 0)
        {
            yield break;
        }
        else
        {
            // With 3 dots the pattern is dot 0, then 1, then 2, then 0 again, each for
            // dotBlinkTime seconds. The index wraps after the wait, just before the next draw.
            int index = 0;

            while(true)
            {
                for(int i = 0; i < dotList.Count; i++)
                {
                    bool show = (i == index ? true : false);

                    dotList[i].SetActive(show);
                }

                index += 1;

                yield return new WaitForSeconds(dotBlinkTime);

                if(index == dotList.Count)
                {
                    index = 0;
                }
            }
        }
    }
}
