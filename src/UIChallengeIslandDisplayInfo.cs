/*
 * Holds the inspector-assigned widgets for a challenge island entry (active and inactive roots,
 * entry cost, open and close states, rewards, render texture and collaboration art) and has no
 * behavior of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;

public class UIChallengeIslandDisplayInfo : UIItemDisplayInfo
{
	public GameObject					m_Active;
	public GameObject					m_DeActive;

	public UILabel						m_ChallengeName;
	public UILabel						m_ChallengeFirstRewardName;
	public UILabel						m_EnterTitle;
	public UILabel						m_EnterPrice;
	public UISprite						m_EnterPriceIcon;
	public UISprite						m_OpenObj;
	public UILabel						m_OpenLabel;
	public GameObject					m_CloseObj;
	public UILabel						m_CloseLabel;
	public UILabel						m_CloseTimeLabel;
	public RenderTexture				m_renderTexture;
	public GameObject					m_RenderTextureObj;

	public UILabel						m_SpecialChallengeNotOpen;
	public UILabel						m_SpecialChallengeDefaultReward;

	public UITexture					m_SpecialChallengeRewardIcon;
	public UILabel						m_SpecialChallengeRewardName;
	public UILabel						m_RewardAmount;

	public UIEventTrigger				m_GuideEventTrigger;

	/// <summary>
	/// The reward and progress lists start as empty lists rather than null.
	/// </summary>
	public List<UITexture>				m_RewardIcon	= new List<UITexture>();
	public List<UILabel>				m_RewardName	= new List<UILabel>();
	public List<GameObject>				m_StateIng		= new List<GameObject>();
	public List<UILabel>				m_StateIngLabel	= new List<UILabel>();
	public List<GameObject>				m_StateIngWinCount = new List<GameObject>();

	public UISprite						m_CollaboTitle;
	public UISprite						m_CollaboName;
	public UISprite						m_CollaboLogo;
	public UIEventTrigger				m_CollaboExchangeTrigger;
}
