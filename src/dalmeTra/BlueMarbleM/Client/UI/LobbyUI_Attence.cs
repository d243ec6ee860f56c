/*
 * Runs the attendance popup. CreateContents shows the top menu, blocks UI input and the back key
 * until the season reward request answers, and fills the day grid from the attendance table. The
 * six public lists are parallel and indexed by day slot. On the user's newest attendance day an
 * effect plays at that slot and is reset by a coroutine. On close, DestroyContents either opens
 * the season reward popup or clears IsAttend.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class LobbyUI_Attence : ViewController
    {
		public UISprite m_ToolTip = null;
		public UILabel m_ToolTipItemName = null;
		public UILabel m_ToolTipItemCnt = null;

		[Header("TodayCheck")]
		public UILabel DayLabel;
		public UILabel CountLabel;
		public UITexture IconTexture;

		public List<UILabel> m_DayList = new List<UILabel>();
		public List<UILabel> m_CountList = new List<UILabel>();
		public List<UITexture> m_IconList = new List<UITexture>();
		public List<UISprite> m_CheckList = new List<UISprite>();
		public List<BoxCollider> m_CollList = new List<BoxCollider>();
		public List<Transform> m_TransformList = new List<Transform>();

		List<Item> RewardList = null;
		int Rank = -1;
		Vector3 startPos;

		/// <summary>
		/// Inspector context-menu helper. It removes each null day slot at the same index from all
		/// six lists so they stay aligned, and i-- re-checks the entry that shifts into the gap.
		/// </summary>
		[ContextMenu("Setting")]
		public void Setting()
		{
			for (int i = 0; i < m_DayList.Count; ++i)
            {
				if (m_DayList[i] == null)
                {
					m_DayList.RemoveAt(i);
					m_IconList.RemoveAt(i);
					m_CountList.RemoveAt(i);
					m_CheckList.RemoveAt(i);
					m_CollList.RemoveAt(i);
					m_TransformList.RemoveAt(i);
					i--;
				}
            }
		}
        private void Start()
        {
			// Puts the top menu two depth levels below this panel.
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth((RootView.GetComponent<UIPanel>().depth - 2));
		}

        public override void CreateContents()
		{
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(false, false);
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(true);
			// Input stays blocked until GetSeasonRewardCallback restores it, which happens whether
			// or not the request succeeded.
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
			WebRequest.GetSeasonReward(GetSeasonRewardCallback);
			SetList();
		}

		void GetSeasonRewardCallback(WebResponse.ResponseData response)
        {
			if (response.Success)
            {
				WebResponseGetSeasonRewardInfo rewardInfo = WebResponseGetSeasonRewardInfo.Set(response);
				this.Rank = rewardInfo.rank;
				
				// A rank of -1 means there is no reward, and RewardList stays null.
				if(Rank != -1)
				RewardList = rewardInfo.rewards;
			}
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

		public override void DestroyContents()
        {
			// Closing with a rank opens the season reward popup with the stored rewards; otherwise
			// IsAttend is reset to 0.
			if(Rank != -1)
			{
				LobbyUI_SeasonReward view = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
						 "panel(lobby_ui_season_reward)") as LobbyUI_SeasonReward;
				view.InitSet(RewardList, Rank);
			}
			else
				SingletonGO<UserAccount>.Instance.IsAttend = 0;
			
		}

		public void OnClickPopupClose()
        {
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
		}

		protected override void BackButton()
        {
			OnClickPopupClose();
		}

		public void SetList()
		{
			// Slots below attend are shown as checked; attend 3 checks slots 0–2. The last checked
			// slot's day, count and icon are copied into the today summary. Table rows are
			// 1-based, hence i+1.
			int attend = SingletonGO<UserAccount>.Instance.AtenceLoginCnt;
			for (int i = 0; i < m_CountList.Count; i++)
			{
				int day = i + 1;
				CAttendanceInfo info = SingletonGO<TableMGR>.Instance.GetAttendanceInfoByLoginCnt(i+1);
				m_DayList[i].text = day.ToString();
				m_CountList[i].text = string.Format("x{0}", info.ItemCnt);
				// Icon sizes alternate between 115 on even slots and 96 on odd slots.
				if(i%2==0)
                {
					m_IconList[i].width = 115;
					m_IconList[i].height = 115;
				}
				else
                {
					m_IconList[i].width = 96;
					m_IconList[i].height = 96;
				}
				
				m_IconList[i].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(info.IconSpriteName);
				if (attend > i)
				{
					// For a new attendance on the newest attended slot, the effect plays at that
					// slot; startPos is kept so DelayFXClose can return it there.
					if (SingletonGO<UserAccount>.Instance.IsAttend != 0 && (attend - 1) == i)
					{
						startPos = m_TransformList[i].position;
						LobbySceneController.Instance.m_FxAttence.transform.localPosition = m_TransformList[i].position;
						LobbySceneController.Instance.m_FxAttence.gameObject.SetActive(true);
						LobbySceneController.Instance.m_FxAttence.DOPlayForward();
						UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(DelayFXClose());
					}

					m_CheckList[i].gameObject.SetActive(true);
					DayLabel.text = m_DayList[i].text;
					CountLabel.text = m_CountList[i].text;
					IconTexture.mainTexture = m_IconList[i].mainTexture;
				}
				else
				{
					m_CheckList[i].gameObject.SetActive(false);
				}
			}
		}

		IEnumerator DelayFXClose()
        {
			// Waits for the trail to gain points and then to empty before hiding and rewinding the
			// effect.
			yield return new WaitUntil(() => LobbySceneController.Instance.m_FxAttenceTrail.positionCount > 0);
			yield return new WaitUntil(() => LobbySceneController.Instance.m_FxAttenceTrail.positionCount == 0);

			LobbySceneController.Instance.m_FxAttence.gameObject.SetActive(false);
			LobbySceneController.Instance.m_FxAttence.DOPause();
			LobbySceneController.Instance.m_FxAttence.DORewind();
			LobbySceneController.Instance.m_FxAttence.transform.localPosition = startPos;
		}

		public void OnClickToolTipOpen(Transform ParentTransform, int day)
		{
			m_ToolTip.transform.SetPosition(Vector3.zero);
			// day is the zero-based slot, so the table row is day+1, as in SetList; the tooltip is
			// placed 78 units above the slot.
			CAttendanceInfo info = SingletonGO<TableMGR>.Instance.GetAttendanceInfoByLoginCnt(day + 1);
			m_ToolTipItemCnt.text = string.Format("x{0}", info.ItemCnt);
			CItemNewInfo iteminfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(info.ItemIdx);
			m_ToolTipItemName.text = SingletonGO<StrMGR>.Instance.GetString(iteminfo.NameStrIdx);
			m_ToolTip.transform.localPosition = ParentTransform.localPosition + Vector3.up * 78f;
			m_ToolTip.gameObject.SetActive(true);
		}
		public void OnClickToolTipClose()
        {
			m_ToolTip.gameObject.SetActive(false);
		}

		public void OnClickGetItem(GameObject Check)
        {
			// Shows the given check object and hides the top menu's new-attendance icon.
			Check.SetActive(true);
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.m_NewAtenceIcon.SetActive(false);
		}
	}
}
