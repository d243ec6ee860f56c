using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 플레이어가 각 상황별 타이밍에 따라 수행하는 액션 클래스들의 부모
    /// 플레이어가 수행할 태스크들은 각 액션클래스별로 제어한다.
    /// 
    /// CPlayer 가 알지 못하는 액션의 경우 CGameAction, CLandAction, CUIAction 을 이용한다.
    /// </summary>
    public abstract class CPlayerAction : CActionBase
    {
        protected List<CTask> Tasks;
        protected CTask CurrentTask;


        /// <summary>
        /// Does not call base.Enter, so IsDone is not cleared here.
        /// </summary>
        public override void Enter()
        {
            GenerateTasks();
        }

        /// <summary>
        /// Action타입정의 클래스별 각자의 Task배열 생성 여부
        /// </summary>
        protected virtual void GenerateTasks()
        {
        }

        /// <summary>
        /// Returns true only after the current task has finished and the list is empty or null.
        /// </summary>
        public override bool Update(float _deltaTime)
        {
            if (CurrentTask != null)
            {
                //Task 업데이트
                if (CurrentTask.Update(_deltaTime))
                {
                    CurrentTask.Release();
                    CurrentTask = null;
                }
                return false;
            }
            if (Tasks == null || Tasks.Count == 0)
                return true;

            //Task 할당
            CurrentTask = Tasks[0];
            Tasks.RemoveAt(0);

            //새 Task 시작
            CurrentTask.Enter();
            return false;
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
