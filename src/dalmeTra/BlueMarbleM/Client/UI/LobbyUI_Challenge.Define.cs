/*
 * Declares the serialized widget set shared by the character, oopart, hero and collabo cards, plus
 * the small value pair used to order cards in the grid by seconds left.
 */
using System.Collections.Generic;
using UnityEngine;


namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed partial class LobbyUI_Challege : ViewController
	{
		/// <summary>
		/// Serializable, so Unity shows the nested fields in the inspector, where each card's
		/// widgets are assigned; not every card uses every field.
		/// </summary>
		[System.Serializable]
		public class ChallengeUIInfo
		{
			public GameObject m_Active;
			public GameObject m_DeActive;
			public UILabel m_ChallengeName;
			public UILabel m_ChallengeFirstRewardName;
			public UILabel m_EnterTitle;
			public UILabel m_EnterPrice;
			public UISprite m_EnterPriceIcon;
			public UISprite m_OpenObj;
			public UILabel m_OpenLabel;
			public GameObject m_CloseObj;
			public UILabel m_CloseLabel;
			public UILabel m_CloseTimeLabel;
			public RenderTexture m_renderTexture;
			public GameObject m_RenderTextureObj; //렌더 텍스처와 일반 텍스처를 교체해주기위함(화면에 안보이게 하기 위해)
			public UILabel m_SpecialChallengeNotOpen;
			public UILabel m_SpecialChallengeDefaultReward;
			public UITexture m_SpecialChallengeRewardIcon;
			public UILabel m_SpecialChallengeRewardName;
			public UILabel m_RewardAmount;
			public GameObject m_GuideObj;
			public UITexture m_RewardTexture;
			public List<UITexture> m_RewardIcon = new List<UITexture>();
			public List<UILabel> m_RewardName = new List<UILabel>();
			/// <summary>
			/// m_StateIng and m_StateIngLabel need at least three elements and m_StateIngWinCount
			/// six, matching the indices the main code reads.
			/// </summary>
			public List<GameObject> m_StateIng = new List<GameObject>();
			public List<UILabel> m_StateIngLabel = new List<UILabel>();
			public List<GameObject> m_StateIngWinCount = new List<GameObject>();
		}
		/// <summary>
		/// A struct, so the lists hold copies: LeftTime is the count at response time and does not
		/// follow Update's ticking.
		/// </summary>
		public struct Timedata
		{
			public int LeftTime;
			public GameObject Obj;
		}
	}
}
