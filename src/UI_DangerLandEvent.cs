/*
 * Singleton that takes one block or a list of blocks, stores them and starts the coEvent coroutine
 * by name. A null or empty input destroys its own game object instead.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UI_DangerLandEvent : SingletonGO<UI_DangerLandEvent>
{
	private List<CBlock> m_LandList = new List<CBlock>();

	public void Init(List<CBlock> _list)
	{
		if (_list != null && _list.Count > 0)
		{
			if (m_LandList == null)
			{
				m_LandList = new List<CBlock>();
			}
			else
			{
				m_LandList.Clear();
			}
			// The incoming list itself is kept and replaces the one just cleared.
			m_LandList = _list;

			StartCoroutine("coEvent");
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void Init(CBlock _land)
	{
		if (_land != null)
		{
			if (m_LandList == null)
			{
				m_LandList = new List<CBlock>();
			}
			else
			{
				m_LandList.Clear();
			}
			m_LandList.Add(_land);

			StartCoroutine("coEvent");
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private IEnumerator coEvent()
	{
		for (int i = 0;i < m_LandList.Count;i ++)
		{
			CBlock _land = m_LandList[i];
		}

		yield return null;
	}
}
