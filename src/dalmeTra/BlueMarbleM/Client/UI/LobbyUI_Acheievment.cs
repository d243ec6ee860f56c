/*
 * Runs the lobby achievement pop-up. It turns off input and asks the server for the user's
 * achievement progress. It then merges that progress with the achievement table and binds the
 * result to a recycled scroll list, whose rows either jump to a shortcut or claim a reward.
 * ResponseAcheievmentList fills m_AcheievmentTypeAll with the filtered table and
 * m_CurrentMissionList with the server rows. OnClickToggleMission then orders them into
 * m_CurrentType, using the part in m_CurrentTypeUserData and the m_IsDone mode, and SetList draws
 * that list. A claim goes through OnClickBtnAddReward, ResponseMissionReward, the reward pop-up
 * and CheckReturnCallBack, which requests the list again so the whole pass repeats.
 */
using dalmeTra.BlueMarbleM.Client.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    #region 업적 뷰 컨트롤러
    /// <summary>
    /// ShortCut and OnClickBtnAddReward are bound to row clicks by method name through
    /// EventDelegate in SetList, so renaming either of them, or changing its parameters, breaks
    /// those buttons.
    /// </summary>
    public sealed class LobbyUI_Acheievment : ViewController
    {
        #region 필드
        /// <summary> 미션 리스트 UI </summary>
        public UIRecycleListScroll m_MissionListScroll;
        public List<UIToggle> m_ToggleList = new List<UIToggle>();                              // 분류 토글 그룹
        public List<UIButton> m_ButtonList = new List<UIButton>();                              // 미션별 버튼 List
        /// <summary>
        /// Index 0 is the overall New mark and indices 1 to 5 are the marks for achievement parts 1
        /// to 5; SetNew and NewObjToggle index into it directly.
        /// </summary>
        public List<UISprite> m_NewObj = new List<UISprite>();                                  // NEW! 표식 List
        /// <summary>
        /// Its m_Tag is the part filter, with 0 meaning all parts. It must be set before the first
        /// list response, because ResponseAcheievmentList passes it to OnClickToggleMission, which
        /// reads m_Tag without a null check.
        /// </summary>
        public UIUserData m_CurrentTypeUserData;                                                // 마지막 Type

        /// <summary>
        /// False hides rewarded achievements; true appends them after all other rows. Only
        /// OnClickToggleSortList changes it.
        /// </summary>
        private bool m_IsDone = false;                                                          // Done여부
        /// <summary>
        /// Cast to int and sent with every list request; it also selects which table
        /// ResponseAcheievmentList loads.
        /// </summary>
        MissionType m_MissionType = MissionType.Achievement;                                    // 미션 종류
        /// <summary>
        /// The ordered rows the scroll shows; SetList captures this list itself, so the row
        /// callback reads whatever it holds.
        /// </summary>
        List<CMissionTypeAll> m_CurrentType = new List<CMissionTypeAll>();                      // 현재 Type
        /// <summary>
        /// Once true, ShortCut ignores all further calls.
        /// </summary>
        private bool m_BlockClick = false;                                                      // 클릭 막기

        /// <summary>
        /// Null until the first successful list response; OnClickToggleMission does nothing while
        /// it is null.
        /// </summary>
        private List<CMissionTypeAll> m_AcheievmentTypeAll = null;                              // 전체 Mission List
        /// <summary>
        /// Searched by MissionIdx in every pass; a table achievement with no row here is treated as
        /// not started.
        /// </summary>
        private List<WebResponseMissionList.CurrentList> m_CurrentMissionList = null;           // 서버에서 얻어온 유저의 미션 리스트
        /// <summary>
        /// Holds the clicked row's complete-sprite object only while a reward request is pending.
        /// </summary>
        GameObject m_GetReward = null;
        #endregion

        /// <summary> 
        /// 로비 상단 메뉴의 깊이를 설정한다. 
        /// </summary>
        void Start()
        {
            // Puts the lobby top menu two depth steps below this view's root panel, so the
            // pop-up's panel sits above the top menu.
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
        }

        /// <summary> 
        /// 뷰 컨트롤 기초 세팅 OnCreate() 함수가 호출한 시점 이후에, 구체적으로 기입할 로직이 있으면 이 함수에서 기입한다. 
        /// </summary>
        public override void OnCreate(string assetName)
        {
            // Base setup runs first; the manager's pop-up for the LinkAchieve live operation is
            // then requested each time this controller is created.
            base.OnCreate(assetName);
            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkAchieve);
        }
       
        /// <summary> 컨텐츠(UI 부착물)을 생성하고, 이벤트 로직을 할당 배정한다. </summary>
        public override void CreateContents()
        {
            // 패킷 수신 전 화면 이벤트 막기
            UICamera.ignoreAllEvents = true;
            // Input and the back key stay off until ResponseAcheievmentList runs, and it turns
            // both back on whether or not the request succeeded.
            AllowBackKey = false;

            // 상단 로비 표시
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(true);
            // DestroyContents calls the same method with only the first argument when this view is
            // torn down.
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, false);

            // NEW 아이콘 사라지게
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.m_CategoryInfoList[0].New.SetActive(false);

            // 미션 리스트 출력
            WebRequest.MissionAchievementList((int)m_MissionType, ResponseAcheievmentList);

            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.AchievementPopUp();
        }
       
        /// <summary> 해제할 것들을 해제해준다. </summary>
        public override void DestroyContents()
        {
            // Restores the top menu's toggle state through the lobby scene controller when the
            // pop-up goes away.
            LobbySceneController.Instance.m_LobbyUITopMenu.UpdateToggleTopMenu(true);
        }
        #region 클릭 이벤트

        /// <summary> 이미션 메뉴 닫기 </summary>
        public void OnClickPopupClose()
        {
            // 자신 컨트롤러 모션 이후 삭제
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }

        /// <summary> 미션 리스트 받아온다 </summary>
        /// <param name="response"></param>
        public void ResponseAcheievmentList(WebResponse.ResponseData response)
        {
            // 응답이 성공이면
            if (response.Success)
            {
                // The ordered rows are rebuilt from scratch on each successful response.
                m_CurrentType.Clear();
                //읽기전용 미션 읽어오기
                var item = WebResponseMissionList.Create(response);
                // Server rows carry MissionIdx, UserMissionIdx, State and CurrentCnt, and every
                // later step matches table entries against them by Idx.
                m_CurrentMissionList = item.missions.current;

                // m_MissionType is only set by its initializer, so the Achievement branch is
                // taken. Under All, the previous table list would be kept, and that list is null
                // before any response.
                switch (m_MissionType)
                {
                    case MissionType.All:
                        break;
                    case MissionType.Achievement:
                            // Loads the achievement table; the service-target and prerequisite
                            // filters below then remove entries from this same list.
                            m_AcheievmentTypeAll = SingletonGO<TableMGR>.Instance.GetAcheievmentByDay();
                        break;
                }

                List<CMissionTypeAll> collectList = new List<CMissionTypeAll>();
                // Drops achievements switched off for the current service target before the
                // prerequisite check, so they never reach the rows or the New marks.
                m_AcheievmentTypeAll.RemoveAll(mission => !mission.GetOnOff(AppSettings.Instance.ServiceTarget));

                // Records whether the current achievement's prerequisite appeared in the server
                // list; it is reset to false after each chained entry.
                bool Has = false;
                // Keeps a chained achievement only when the server lists its prerequisite
                // (BeforeMissionIdx) with a State of at least Satisfied (2). Example: if B has
                // BeforeMissionIdx 5001 and mission 5001 is missing, or present with State 1, B
                // goes into collectList and is removed; with State 2 or 3, B stays. Entries with
                // BeforeMissionIdx -1 have no prerequisite and are never collected.
                for (int i = 0; i < m_AcheievmentTypeAll.Count; ++i)
                {
                    if (m_AcheievmentTypeAll[i].BeforeMissionIdx != -1)
                    {
                        for (int j = 0; j < m_CurrentMissionList.Count; ++j)
                        {
                            if (m_AcheievmentTypeAll[i].BeforeMissionIdx == m_CurrentMissionList[j].MissionIdx)
                            {
                                Has = true;
                                if (m_CurrentMissionList[j].State < (int) WebResponseMissionList.CurrentList.MissionState.Satisfied)//2
                                {
                                    collectList.Add(m_AcheievmentTypeAll[i]);
                                    break;
                                }
                            }
                        }
                        // A prerequisite missing from the server list hides the achievement as
                        // well.
                        if (!Has)
                            collectList.Add(m_AcheievmentTypeAll[i]);
                        else
                            Has = false;
                    }
                }
                // Removes table entries whose Idx matches a collected entry, comparing by Idx
                // rather than by reference.
                for (int i = 0; i < collectList.Count; ++i)
                {
                    for (int j = 0; j < m_AcheievmentTypeAll.Count; ++j)
                    {
                        if (m_AcheievmentTypeAll[j].Idx == collectList[i].Idx)
                        {
                            m_AcheievmentTypeAll.Remove(m_AcheievmentTypeAll[j]);
                        }
                    }
                }
                // Rebuilds the rows for the last selected part and sort mode.
                OnClickToggleMission(m_CurrentTypeUserData);
            }

            // 패킷 수신 후 화면 이벤트 복구
            UICamera.ignoreAllEvents = false;
            // Runs even on failure, so a failed request leaves the screen usable with whatever
            // list was shown before.
            AllowBackKey = true;
        }

        /// <summary> 미션 목록 변경  </summary>
        public void OnClickToggleMission(UIUserData userdata)
        {
            // 유효한지 체크
            if (m_AcheievmentTypeAll != null)
            {
                // Every New mark is hidden first, so SetNew only has to turn on the ones that
                // still apply.
                for(int i = 0; i< m_NewObj.Count;++i)
                {
                    m_NewObj[i].gameObject.SetActive(false);
                }
                SetNew(userdata.m_Tag);

                // Type
                m_CurrentType.Clear();

                // 완료 리스트
                var DoneList = new List<CMissionTypeAll>();
                // 완료 안됨 리스트
                var NotDoneList = new List<CMissionTypeAll>();
                //진행 중
                var PlayingList = new List<CMissionTypeAll>();

                // With m_IsDone false, rewarded achievements are dropped. Rows come out as
                // Satisfied (ready to claim) first, then Activate sorted by progress, then
                // everything else in Idx order.
                if (m_IsDone == false)
                {
                    // A tag of 0 means all parts; any other tag keeps only achievements whose
                    // Achieve_Part equals it.
                    if (userdata.m_Tag != 0)
                    {
                        for (int j = 0; j < m_AcheievmentTypeAll.Count; j++)
                        {
                            if (m_AcheievmentTypeAll[j].Achieve_Part == userdata.m_Tag)//파트별로 데이터 묶기
                            {
                                // Each candidate starts in NotDoneList and moves out when a
                                // matching server row has State 1, 2 or 3. With no row, or with
                                // any other state, it stays there.
                                NotDoneList.Add(m_AcheievmentTypeAll[j]);
                                
                                for (int i=0; i < m_CurrentMissionList.Count;++i)
                                {

                                        if (m_CurrentMissionList[i].MissionIdx == m_AcheievmentTypeAll[j].Idx)//데이터 비교해서 보상 받지 않은 것 넣기
                                        {
                                            if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Satisfied) //2
                                            {
                                                DoneList.Add(m_AcheievmentTypeAll[j]);
                                                NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                            }
                                            else if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Activate) //1
                                            {
                                                PlayingList.Add(m_AcheievmentTypeAll[j]);
                                                // Copies the server progress onto the table entry so
                                                // MissionPlayingCallBack can rank by it.
                                                PlayingList[PlayingList.Count - 1].CurrentCnt = m_CurrentMissionList[i].CurrentCnt;
                                                NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                            }
                                            else if(m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Rewarded) //3
                                            {
                                                // Rewarded (3) entries go into no list, so this mode
                                                // never shows them.
                                                NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                            }
                                        }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same split as above, without the part filter.
                        for (int j = 0; j < m_AcheievmentTypeAll.Count; j++)
                        {
                            NotDoneList.Add(m_AcheievmentTypeAll[j]);
                            for (int i = 0; i < m_CurrentMissionList.Count; ++i)
                            {
                                if (m_CurrentMissionList[i].MissionIdx == m_AcheievmentTypeAll[j].Idx)
                                {
                                    if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Satisfied)//2
                                    {
                                        DoneList.Add(m_AcheievmentTypeAll[j]);
                                        NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                    }
                                    else if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Activate)//1
                                    {
                                        PlayingList.Add(m_AcheievmentTypeAll[j]);
                                        PlayingList[PlayingList.Count - 1].CurrentCnt = m_CurrentMissionList[i].CurrentCnt;
                                        NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                    }
                                    else if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Rewarded)//3
                                    {
                                        NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                    }
                                }
                            }
                        }
                    }

                    DoneList.Sort(MissionTypeListSortCallBack);
                    NotDoneList.Sort(MissionTypeListSortCallBack);
                    // In-progress entries use the progress ordering; the other two lists go by
                    // ascending Idx.
                    PlayingList.Sort(MissionPlayingCallBack);

                    // The order of these AddRange calls sets the on-screen order: claimable first,
                    // then in progress, then not started.
                    m_CurrentType.AddRange(DoneList);
                    m_CurrentType.AddRange(PlayingList);
                    m_CurrentType.AddRange(NotDoneList);
                }
                else//완료된 것들만
                {
                    // With m_IsDone true, rewarded achievements are kept in ClearAll and shown
                    // last, and any matched server state other than 2 or 3 counts as in progress.
                    var ClearAll = new List<CMissionTypeAll>();
                    if (userdata.m_Tag != 0)
                    {
                        for (int j = 0; j < m_AcheievmentTypeAll.Count; j++)
                        {
                            if (m_AcheievmentTypeAll[j].Achieve_Part == userdata.m_Tag)
                            {
                                NotDoneList.Add(m_AcheievmentTypeAll[j]);
                                for (int i = 0; i < m_CurrentMissionList.Count; ++i)
                                {
                                    if (m_AcheievmentTypeAll[j].Idx == m_CurrentMissionList[i].MissionIdx)
                                    {
                                        if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Rewarded)//3
                                        {
                                            ClearAll.Add(m_AcheievmentTypeAll[j]);
                                            NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                        }
                                        else if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Satisfied)//2
                                        {
                                            DoneList.Add(m_AcheievmentTypeAll[j]);
                                            NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                        }
                                        else
                                        {
                                            // Unlike the other mode, this else also takes states
                                            // other than Activate, so such entries show as in
                                            // progress with their CurrentCnt.
                                            PlayingList.Add(m_AcheievmentTypeAll[j]);
                                            PlayingList[PlayingList.Count - 1].CurrentCnt = m_CurrentMissionList[i].CurrentCnt;
                                            NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Tag 0 applies the same split to every part.
                        for (int j = 0; j < m_AcheievmentTypeAll.Count; j++)
                        {
                            NotDoneList.Add(m_AcheievmentTypeAll[j]);
                            for (int i = 0; i < m_CurrentMissionList.Count; ++i)
                            {
                                if (m_AcheievmentTypeAll[j].Idx == m_CurrentMissionList[i].MissionIdx)
                                {
                                    if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Rewarded)//3
                                    {
                                        ClearAll.Add(m_AcheievmentTypeAll[j]);
                                        NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                    }
                                    else if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Satisfied)//2
                                    {
                                        DoneList.Add(m_AcheievmentTypeAll[j]);
                                        NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                    }
                                    else
                                    {
                                        PlayingList.Add(m_AcheievmentTypeAll[j]);
                                        PlayingList[PlayingList.Count - 1].CurrentCnt = m_CurrentMissionList[i].CurrentCnt;
                                        NotDoneList.Remove(m_AcheievmentTypeAll[j]);
                                    }
                                }
                            }
                        }
                    }

                    NotDoneList.Sort(MissionTypeListSortCallBack);
                    DoneList.Sort(MissionTypeListSortCallBack);
                    ClearAll.Sort(MissionTypeListSortCallBack);
                    PlayingList.Sort(MissionPlayingCallBack);

                    // Resulting order: claimable, in progress, not started, then already rewarded.
                    m_CurrentType.AddRange(DoneList);
                    m_CurrentType.AddRange(PlayingList);
                    m_CurrentType.AddRange(NotDoneList);
                    m_CurrentType.AddRange(ClearAll);
                }
                   

                // Remembered so that a reward refresh or a sort toggle rebuilds the same part.
                m_CurrentTypeUserData = userdata;
                // SetList keeps a reference to m_CurrentType, so a later rebuild clears and
                // refills the list that the scroll rows read.
                SetList(m_CurrentType);
            }
        }
        /// <summary>
        /// Ranks in-progress achievements by CurrentCnt relative to Aparam, higher first. Equal
        /// ratios fall back to ascending Idx, so two entries at the same ratio with Idx 1003 and
        /// 1007 show in that order.
        /// </summary>
        int MissionPlayingCallBack(CMissionTypeAll MissionType1, CMissionTypeAll MissionType2)
        {
            float Percent1 = MissionType1.CurrentCnt / MissionType1.Aparam;
            float Percent2 = MissionType2.CurrentCnt / MissionType2.Aparam;
            if(Percent1 > Percent2)
                return -1;
            else if(Percent2 > Percent1)
                return 1;
            else if (MissionType1.Idx > MissionType2.Idx)
                return 1;
            else if (MissionType1.Idx < MissionType2.Idx)
                return -1;
            else
                return 0;
        }
        /// <summary> 미션 목록들 정렬  </summary>
        int MissionTypeListSortCallBack(CMissionTypeAll MissionType1, CMissionTypeAll MissionType2)
        {
            // Plain ascending Idx order; it returns 0 only for equal Idx.
            if (MissionType1.Idx > MissionType2.Idx)
                return 1;
            else if (MissionType1.Idx < MissionType2.Idx)
                return -1;
            else
                return 0;
        }
        /// <summary> 업적 파트별 New마크 표시  </summary>
        void SetNew(int Tag)
        {
            // Lights the overall mark m_NewObj[0], and the mark for the achievement's part,
            // whenever any achievement in the filtered table has a Satisfied server row. m_NewObj
            // therefore needs at least six entries once part 5 appears.
            for (int i = 0; i < m_AcheievmentTypeAll.Count; ++i)
            {
                for (int j = 0; j < m_CurrentMissionList.Count; ++j)
                {
                    if (m_AcheievmentTypeAll[i].Idx == m_CurrentMissionList[j].MissionIdx &&
                        m_CurrentMissionList[j].State == (int) WebResponseMissionList.CurrentList.MissionState.Satisfied)
                    {
                        m_NewObj[0].gameObject.SetActive(true);
                        // Parts 1 to 5 map to the same index in m_NewObj; any other part value
                        // lights only the overall mark here.
                        switch (m_AcheievmentTypeAll[i].Achieve_Part)
                        {
                            case 1:
                                m_NewObj[1].gameObject.SetActive(true);
                                break;
                            case 2:
                                m_NewObj[2].gameObject.SetActive(true);
                                break;
                            case 3:
                                m_NewObj[3].gameObject.SetActive(true);
                                break;
                            case 4:
                                m_NewObj[4].gameObject.SetActive(true);
                                break;
                            case 5:
                                m_NewObj[5].gameObject.SetActive(true);
                                break;
                        }

                        // For tags 1 to 5 the switch has already lit this mark, so this line only
                        // matters for other tag values, which must still be valid indices into
                        // m_NewObj.
                        if (m_AcheievmentTypeAll[i].Achieve_Part == Tag)
                            m_NewObj[Tag].gameObject.SetActive(true);

                        // Re-lays out the marks after each match, so the last call reflects every
                        // mark lit so far.
                        NewObjToggle(Tag);
                    }
                }
            }
        }

        /// <summary> New마크 정렬  </summary>
        void NewObjToggle(int category = -1)
        {
            // Active marks at the selected category index are drawn larger: 30 by 30 at (88, 24).
            // Every other active mark is 26 by 26 at (85, 21), and hidden marks keep their layout.
            // With the default of -1 no index matches, so all active marks take the small size.
            for (int i = 0; i < m_NewObj.Count; ++i)
            {
                if (m_NewObj[i].gameObject.activeSelf)
                {
                    if (i == category)
                    {
                        m_NewObj[i].transform.localPosition = new Vector3(88f, 24f);
                        m_NewObj[i].width = 30;
                        m_NewObj[i].height = 30;
                    }
                    else
                    {
                        m_NewObj[i].transform.localPosition = new Vector3(85f, 21f);
                        m_NewObj[i].width = 26;
                        m_NewObj[i].height = 26;
                    }
                }
            }
        }

        /// <summary> 완료 여부 정렬  </summary>
        public void OnClickToggleSortList(UIUserData userdata)
        {
            // When there is no current toggle, the method does nothing.
            if (UIToggle.current != null)
            {
                // A checked toggle hides rewarded achievements (m_IsDone false); an unchecked
                // toggle shows them at the end of the list.
                if (UIToggle.current.value)
                {
                    m_IsDone = false;
                }
                else
                {
                    m_IsDone = true;
                }
                // The rows are rebuilt only once a part has been selected or assigned.
                if (m_CurrentTypeUserData != null)
                {
                    OnClickToggleMission(m_CurrentTypeUserData);
                }
            }
        }

        /// <summary> 보상 받기  </summary>
        public void OnClickBtnAddReward(int MissionType, int UserMissionIdx, GameObject GetReward)
        {
            // Input and the back key stay off until ResponseMissionReward runs.
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            m_GetReward = GetReward;
            // GetReward is the row's complete-sprite object. It is shown at once, and the response
            // hides it again if the claim fails.
            m_GetReward.gameObject.SetActive(true);
            // MissionType and UserMissionIdx come from the server row bound in SetList, not from
            // the table entry.
            WebRequest.MissionReward(MissionType, UserMissionIdx, ResponseMissionReward);
        }
        /// <summary> 받기 완료 </summary>
        public void ResponseMissionReward(WebResponse.ResponseData response)
        {
            // 응답이 성공이면
            if (response.Success)
            {
                // Update reads the claim response and supplies the rewards to display.
                WebResponseMissionList res = WebResponseMissionList.Update(response);
                // CheckReturnCallBack is handed to the reward pop-up, and it refreshes the list
                // when the pop-up returns.
                MainUI_Reward_Item RewardPop = (MainUI_Reward_Item)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)", null, null, CheckReturnCallBack);
                string title =  SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 399);
                RewardPop.InitItemReward(res.rewards, 2, title);
            }
            if (m_GetReward != null)
                m_GetReward.gameObject.SetActive(response.Success);
            // The reference is dropped after every response; the next claim supplies a new one.
            m_GetReward = null;
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }
        /// <summary> 보상 팝업 복귀 후 미션 리스트 갱신 </summary>
        void CheckReturnCallBack(Dictionary<string, object> dic)
        {
            // 패킷 수신 전 화면 이벤트 막기
            UICamera.ignoreAllEvents = true;
            // Input stays off until the list response arrives and ResponseAcheievmentList turns it
            // back on.
            AllowBackKey = false;
            WebRequest.MissionAchievementList((int)m_MissionType, ResponseAcheievmentList);
        }


        #endregion

        #region 클래스 메서드
        /// <summary> 미션 리스트 세팅한다.  </summary>
        void SetList(List<CMissionTypeAll> MissionList)
        {
            // Fills the item view go for position seq in MissionList; because it closes over
            // MissionList, it reads the list passed to the latest SetList call.
            UIRecycleListScroll.OnInitializeItem initializeItem = (go, seq) =>
            {
                // 처리
                UIMissionDisplayInfo missionDisplay = go as UIMissionDisplayInfo;
                // Defaults first: the row is set up as a shortcut row, and the server loop further
                // down overrides that for claimable or rewarded missions.
                missionDisplay.Index = seq;
                // m_Tag holds the shortcut id by default; claimable rows replace it with
                // UserMissionIdx.
                missionDisplay.UIData.m_Tag = MissionList[seq].ShortCut;
            
                // The detail string is a format string whose {0} receives the target count Aparam.
                missionDisplay.MissionInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(MissionList[seq].MissionWork_Detail), MissionList[seq].Aparam.ToString());
                // Hidden by default because the row may be reused; only rewarded rows turn it back
                // on.
                missionDisplay.GetCompleteSprite.gameObject.SetActive(false);
                missionDisplay.levelLabel.text = "x" + MissionList[seq].Reward_Count.ToString();
                missionDisplay.nameLabel.text = string.Empty;
                // 미션 종류의 아이콘
                var MissionKinds = SingletonGO<TableMGR>.Instance.MissionKindsInfoData.FindFromIndex(MissionList[seq].MissionWork_Kind);
                missionDisplay.spriteSelect.spriteName = MissionKinds.Mission_Icon;
                missionDisplay.wearSprite.spriteName = "btn_reward";
                //보상 (한개)
                switch (MissionList[seq].reward_TypeIdx)
                {
                    // 차량상자, 캐릭터 뽑기 티켓, 맵 뽑기 티켓,  G ,cash ,SP  (물건)
                    case 81: //물건
                    case 82: //물건
                    case 83: //물건
                    case 1: //물건
                    case 31: //물건
                    case 41: //물건
                    case 71: //물건
                    case 91: //물건
                    case 801: //물건
                    case 1031:  //물건
                    case 1041: //물건
                        CResItemInfo resItemData = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(MissionList[seq].reward_Idx);
                        missionDisplay.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemData.IconSpriteName);
                        missionDisplay.gradeSpriteBg.spriteName = "img_item_bg";
                        missionDisplay.gradeSpriteLine.spriteName = "img_item_frame";
                        break;
                    case 101://캐릭
                        CResAdventureItemInfo resAdventureItemInfoData = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(MissionList[seq].reward_Idx);
                        // The grade from the adventure item info picks the frame sprites, named by
                        // a prefix plus the converted grade in lower case.
                        CAdventureItemInfo adventureItemDate = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(MissionList[seq].reward_Idx, true);
                        missionDisplay.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemDate.Grade).ToLower();
                        missionDisplay.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemDate.Grade).ToLower();
                        missionDisplay.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdventureItemInfoData.IconSpriteName);
                        break;
                    case 201://오파츠
                        resAdventureItemInfoData = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(MissionList[seq].reward_Idx);
                        adventureItemDate = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(MissionList[seq].reward_Idx, true);
                        missionDisplay.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemDate.Grade).ToLower();
                        missionDisplay.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(adventureItemDate.Grade).ToLower();
                        missionDisplay.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdventureItemInfoData.IconSpriteName);
                        break;
                    case 301://아이템
                        resAdventureItemInfoData = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(MissionList[seq].reward_Idx);
                        adventureItemDate = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(MissionList[seq].reward_Idx, true);
                        missionDisplay.gradeSpriteBg.spriteName = "img_item_bg";
                        missionDisplay.gradeSpriteLine.spriteName = "img_item_frame";
                        missionDisplay.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdventureItemInfoData.IconSpriteName);
                        break;
                }

                // Default button: a quick-move button with label 30 and a green outline, replacing
                // the sprite set above.
                missionDisplay.wearSprite.spriteName = "btn_quick";
                missionDisplay.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 30);
                missionDisplay.wearLabel.effectColor = new Color32(56, 113, 0, 255);
                // A negative Aparam shows no progress. Otherwise progress starts at (0 / Aparam),
                // for example (0 / 10), until a matching server row supplies the real count.
                if (MissionList[seq].Aparam < 0)
                    missionDisplay.MissionAttainment.text = string.Empty;
                else
                    missionDisplay.MissionAttainment.text = "(0 / " + MissionList[seq].Aparam.ToString() + ")";
            
                // The click is bound by method name, so EventDelegate calls ShortCut on this
                // controller with this shortcut id.
                EventDelegate.Parameter ShorCutParm = new EventDelegate.Parameter();
                ShorCutParm.value = MissionList[seq].ShortCut;
                ShorCutParm.expectedType = typeof(int);

                EventDelegate eventDelegate = new EventDelegate(this, "ShortCut");
                eventDelegate.parameters[0] = ShorCutParm;
                // Clearing first keeps a reused row from also firing the previous mission's
                // handler.
                missionDisplay.onEventTrigger.onClick.Clear();
                missionDisplay.onEventTrigger.onClick.Add(eventDelegate);

                // A matching server row replaces the defaults: the progress text shows CurrentCnt,
                // and the state picks the button.
                for (int i = 0; i < m_CurrentMissionList.Count; ++i)
                {
                    if (MissionList[seq].Idx == m_CurrentMissionList[i].MissionIdx)//데이터 비교해서 보상 받지 않은 것 넣기
                    {
                        missionDisplay.MissionAttainment.text = "(" + m_CurrentMissionList[i].CurrentCnt + " / " + MissionList[seq].Aparam.ToString() + ")";
                        // Claimable: the button becomes a reward button with label 274. A click
                        // calls OnClickBtnAddReward with the server MissionType, UserMissionIdx
                        // and this row's complete sprite, in the order of that method's
                        // parameters.
                        if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Satisfied)//2
                        {
                            missionDisplay.wearSprite.spriteName = "btn_reward";
                            missionDisplay.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 274);
                            missionDisplay.wearLabel.effectColor = new Color32(132, 60, 17, 255);
                            missionDisplay.UIData.m_Tag = m_CurrentMissionList[i].UserMissionIdx;
                            EventDelegate.Parameter ShorCutParm1 = new EventDelegate.Parameter();
                            ShorCutParm1.value = m_CurrentMissionList[i].MissionType;
                            ShorCutParm1.expectedType = typeof(int);

                            EventDelegate.Parameter ShorCutParm2 = new EventDelegate.Parameter();
                            ShorCutParm2.value = m_CurrentMissionList[i].UserMissionIdx;
                            ShorCutParm2.expectedType = typeof(int);

                            EventDelegate.Parameter ShorCutParm3 = new EventDelegate.Parameter();
                            ShorCutParm3.obj = missionDisplay.GetCompleteSprite.gameObject;
                            ShorCutParm3.expectedType = typeof(GameObject);

                            EventDelegate eventDelegate1 = new EventDelegate(this, "OnClickBtnAddReward");
                            eventDelegate1.parameters[0] = ShorCutParm1;
                            eventDelegate1.parameters[1] = ShorCutParm2;
                            eventDelegate1.parameters[2] = ShorCutParm3;
                            missionDisplay.onEventTrigger.onClick.Clear();
                            missionDisplay.onEventTrigger.onClick.Add(eventDelegate1);
                        }
                        else if (m_CurrentMissionList[i].State == (int) WebResponseMissionList.CurrentList.MissionState.Rewarded)//3
                        {
                            // Already rewarded: the complete sprite shows with label 275, and the
                            // click list is emptied so the row does nothing.
                            missionDisplay.wearSprite.spriteName = "btn_reward";
                            missionDisplay.GetCompleteSprite.gameObject.SetActive(true);
                            missionDisplay.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 275);
                            missionDisplay.wearLabel.effectColor = new Color32(132, 60, 17, 255);
                            missionDisplay.onEventTrigger.onClick.Clear();
                        }
                        else
                        {
                            // Any other state keeps a shortcut button with the same settings as
                            // the defaults.
                            missionDisplay.wearSprite.spriteName = "btn_quick";
                            missionDisplay.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 30);
                            missionDisplay.wearLabel.effectColor = new Color32(56, 113, 0, 255);
                            EventDelegate.Parameter ShorCutParm1 = new EventDelegate.Parameter();
                            ShorCutParm1.value = MissionList[seq].ShortCut;
                            ShorCutParm1.expectedType = typeof(int);

                            EventDelegate eventDelegate1 = new EventDelegate(this, "ShortCut");
                            eventDelegate1.parameters[0] = ShorCutParm1;
                            missionDisplay.onEventTrigger.onClick.Clear();
                            missionDisplay.onEventTrigger.onClick.Add(eventDelegate1);
                        }
                    }
                }
            };
            // 아이템 처리
            m_MissionListScroll.onInitializeItem = initializeItem;
            // 미션 초기화
            m_MissionListScroll.Init(MissionList.Count);
        }

        /// <summary> 바로가기 이동 처리  </summary>
        public void ShortCut(int ShortCut)
        {
            // m_BlockClick is set after the first shortcut and never cleared in this class, so
            // only one shortcut is taken per open pop-up.
            if (m_BlockClick == false)
            {
                // 패킷 수신 전 화면 이벤트 막기
                UICamera.ignoreAllEvents = true;

                // UI events are turned off just before the move and turned back on right after
                // MoveShortCut returns.
                ComUtils.ShortCut.MoveShortCut(ShortCut);

                m_BlockClick = true;

                // 패킷 수신 후 화면 이벤트 복구
                UICamera.ignoreAllEvents = false;

                // The pop-up closes itself after handing off to the shortcut target.
                OnClickPopupClose();
            }
        }

        /// <summary> 시스템 백 키 이벤트 처리 </summary>
        protected override void BackButton()
        {
            // The system back key closes the pop-up the same way the close button does.
            OnClickPopupClose();
        }


        #endregion

        /// <summary> 미션 종류 </summary>
        private enum MissionType
        {
            /// <summary>
            /// The switch in ResponseAcheievmentList handles All without loading a table.
            /// </summary>
            All = -1,
            Daily = 101,
            Weekly = 102,
            Event = 103,
            /// <summary>
            /// The only value used in this class; it is cast to int for both list requests.
            /// </summary>
            Achievement = 104,
        }
    }
    #endregion
}
