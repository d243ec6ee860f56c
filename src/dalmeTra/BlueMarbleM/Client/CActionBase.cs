/*
 * Shared base for queued actions. It holds the owner and target turn objects, a user id, the
 * arguments, and the queue and actor categories that Init sets. CTurnObject calls Enter when it
 * takes an action from its queue, then Update on each later call until it returns true, then
 * Release. Enter clears IsDone and Release sets it, so a subclass that finishes outside Update can
 * simply return IsDone.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 모든 액션 명령들의 부모 클래스로 공통된 멤버변수 및 인터페이스 정의
    /// </summary>
    [Serializable]
    public abstract class CActionBase
    {
        public CTurnObject Owner;
        public CTurnObject TargetObj;
        public long UserId;
        protected object[] m_Params;
        protected ActionQueueType m_ActionQueueType;
        protected ActorType m_OwnerActorType;
        protected ActorType m_TargetActorType;

        protected IEnumerator m_ExternalCoroutine;

        public long IssuedIndex { get; set; }

        public bool IsDone { get; set; }
        public int Command { get; protected set; }

        public object[] Params
        {
            get { return m_Params; }
            set { m_Params = value; }
        }

        public IEnumerator ExternalCoroutine
        {
            get { return m_ExternalCoroutine; }
            set { m_ExternalCoroutine = value; }
        }

        /// <summary>
        /// Action의 타입
        /// </summary>
        public ActionQueueType QueueType
        {
            get { return m_ActionQueueType; }
        }

        public ActorType OwnerActorType
        {
            get { return m_OwnerActorType; }
        }

        public ActorType TargetActorType
        {
            get { return m_TargetActorType; }
        }

        public void Init(ActionQueueType queueType, ActorType owner, ActorType target, params object[] parameters)
        {
            m_ActionQueueType = queueType;
            m_OwnerActorType = owner;
            m_TargetActorType = target;
            // Passing a literal null for a params array, as the subclasses do, leaves m_Params
            // null rather than an empty array.
            m_Params = parameters;
        }

        public virtual bool Update(float deltaTime)
        {
            // Because this returns true, an action that doesn't override Update finishes on its
            // first Update after Enter.
            return true;
        }

        public virtual void Enter()
        {
            IsDone = false;
        }

        public virtual void Release()
        {
            IsDone = true;
        }

        public virtual bool CanActivate()
        {
            // Returns false unless a subclass overrides it.
            return false;
        }

        public void SetParams(object[] _params)
        {
            Params = _params;
        }

        public void SetParams(int _count, object[] _params)
        {
            SetParams(_params);
        }
    }
}
