// Stand-in for MonsterLove's StateMachine (MonsterLove.StateMachine, a Unity state machine library).
// StateMachine<T>.Initialize(owner) binds the owner's methods (its class's and its base classes')
// named <State>_Enter, <State>_Exit, <State>_Finally, <State>_Update, <State>_LateUpdate and
// <State>_FixedUpdate by reflection; an Enter or Exit that returns IEnumerator runs as a coroutine,
// and the change waits for it. The StateMachineRunner component on the owner's object runs the
// current state's Update methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace MonsterLove.StateMachine
{
    public enum StateTransition
    {
        Safe,
        Overwrite,
    }

    public interface IStateMachine
    {
        MonoBehaviour Component { get; }
        StateMapping CurrentStateMap { get; }
        bool IsInTransition { get; }
    }

    /// <summary>The methods bound to one state; an unbound one does nothing.</summary>
    public class StateMapping
    {
        public object state;

        public bool hasEnterRoutine;
        public Action EnterCall = DoNothing;
        public Func<IEnumerator> EnterRoutine = DoNothingCoroutine;

        public bool hasExitRoutine;
        public Action ExitCall = DoNothing;
        public Func<IEnumerator> ExitRoutine = DoNothingCoroutine;

        public Action Finally = DoNothing;
        public Action Update = DoNothing;
        public Action LateUpdate = DoNothing;
        public Action FixedUpdate = DoNothing;

        public StateMapping(object state)
        {
            this.state = state;
        }

        static void DoNothing() { }

        static IEnumerator DoNothingCoroutine() { yield break; }
    }

    public class StateMachine<T> : IStateMachine where T : struct, IConvertible, IComparable
    {
        public event Action<T> Changed;

        readonly StateMachineRunner engine;
        readonly MonoBehaviour component;

        StateMapping lastState;
        StateMapping currentState;
        StateMapping destinationState;
        readonly Dictionary<object, StateMapping> stateLookup = new Dictionary<object, StateMapping>();

        bool isInTransition;
        IEnumerator currentTransition;
        IEnumerator exitRoutine;
        IEnumerator enterRoutine;
        IEnumerator queuedChange;

        public StateMachine(StateMachineRunner engine, MonoBehaviour component)
        {
            this.engine = engine;
            this.component = component;

            if (!typeof(T).IsEnum)
                throw new ArgumentException(typeof(T).Name + " is not an enum: a StateMachine's states are an enum's values");

            foreach (var value in Enum.GetValues(typeof(T)))
                stateLookup[value] = new StateMapping(value);

            // The owner's own class first, then its base classes (a state method that a class
            // declares wins over a base class's of the same name).
            var bound = new HashSet<string>();
            for (var type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (method.GetCustomAttributes(typeof(CompilerGeneratedAttribute), true).Length != 0)
                    continue;
                var names = method.Name.Split('_');
                if (names.Length <= 1 || method.GetParameters().Length != 0)
                    continue;
                if (!Enum.IsDefined(typeof(T), names[0]) || !bound.Add(names[0] + "_" + names[1]))
                    continue;

                var target = stateLookup[Enum.Parse(typeof(T), names[0])];
                bool routine = method.ReturnType == typeof(IEnumerator);

                switch (names[1])
                {
                    case "Enter":
                        target.hasEnterRoutine = routine;
                        if (routine) target.EnterRoutine = Bind<Func<IEnumerator>>(method);
                        else target.EnterCall = Bind<Action>(method);
                        break;
                    case "Exit":
                        target.hasExitRoutine = routine;
                        if (routine) target.ExitRoutine = Bind<Func<IEnumerator>>(method);
                        else target.ExitCall = Bind<Action>(method);
                        break;
                    case "Finally":
                        target.Finally = Bind<Action>(method);
                        break;
                    case "Update":
                        target.Update = Bind<Action>(method);
                        break;
                    case "LateUpdate":
                        target.LateUpdate = Bind<Action>(method);
                        break;
                    case "FixedUpdate":
                        target.FixedUpdate = Bind<Action>(method);
                        break;
                }
            }

            // Until the first ChangeState the machine is in no state.
            currentState = new StateMapping(null);
        }

        TDelegate Bind<TDelegate>(MethodInfo method) where TDelegate : class
        {
            var bound = Delegate.CreateDelegate(typeof(TDelegate), component, method, false) as TDelegate;
            if (bound == null)
                throw new ArgumentException("Method " + method.Name + " of " + component.GetType().Name + " does not fit a state method's signature");
            return bound;
        }

        public void ChangeState(T newState)
        {
            ChangeState(newState, StateTransition.Safe);
        }

        public void ChangeState(T newState, StateTransition transition)
        {
            StateMapping nextState;
            if (!stateLookup.TryGetValue(newState, out nextState))
                throw new Exception("No state named " + newState + " in " + typeof(T).Name);

            if (currentState == nextState)
                return;

            if (queuedChange != null)
            {
                engine.StopCoroutine(queuedChange);
                queuedChange = null;
            }

            switch (transition)
            {
                case StateTransition.Overwrite:
                    if (isInTransition)
                    {
                        if (exitRoutine != null)
                        {
                            destinationState.ExitCall();
                            engine.StopCoroutine(exitRoutine);
                        }
                        if (enterRoutine != null)
                            engine.StopCoroutine(enterRoutine);
                        if (currentTransition != null)
                            engine.StopCoroutine(currentTransition);
                        exitRoutine = null;
                        enterRoutine = null;
                    }
                    break;
                case StateTransition.Safe:
                    if (isInTransition)
                    {
                        // The change waits until the running Exit or Enter routine has ended.
                        queuedChange = WaitForPreviousTransition(nextState);
                        engine.StartCoroutine(queuedChange);
                        return;
                    }
                    break;
            }

            if ((currentState != null && currentState.hasExitRoutine) || nextState.hasEnterRoutine)
            {
                isInTransition = true;
                currentTransition = ChangeToNewStateRoutine(nextState, transition);
                engine.StartCoroutine(currentTransition);
            }
            else
            {
                if (currentState != null)
                {
                    currentState.ExitCall();
                    currentState.Finally();
                }

                lastState = currentState;
                currentState = nextState;
                if (currentState != null)
                {
                    currentState.EnterCall();
                    if (Changed != null)
                        Changed((T)currentState.state);
                }
                isInTransition = false;
            }
        }

        IEnumerator ChangeToNewStateRoutine(StateMapping newState, StateTransition transition)
        {
            destinationState = newState;

            if (currentState != null)
            {
                if (currentState.hasExitRoutine)
                {
                    exitRoutine = currentState.ExitRoutine();
                    if (exitRoutine != null && transition != StateTransition.Overwrite)
                        yield return engine.StartCoroutine(exitRoutine);
                    exitRoutine = null;
                }
                else
                {
                    currentState.ExitCall();
                }
                currentState.Finally();
            }

            lastState = currentState;
            currentState = destinationState;

            if (currentState != null)
            {
                if (currentState.hasEnterRoutine)
                {
                    enterRoutine = currentState.EnterRoutine();
                    if (enterRoutine != null)
                        yield return engine.StartCoroutine(enterRoutine);
                    enterRoutine = null;
                }
                else
                {
                    currentState.EnterCall();
                }

                if (Changed != null)
                    Changed((T)currentState.state);
            }

            isInTransition = false;
        }

        IEnumerator WaitForPreviousTransition(StateMapping nextState)
        {
            while (isInTransition)
                yield return null;
            queuedChange = null;
            ChangeState((T)nextState.state);
        }

        /// <summary>The state before the current one (the enum's default value if none).</summary>
        public T LastState
        {
            get { return lastState == null || lastState.state == null ? default(T) : (T)lastState.state; }
        }

        /// <summary>The current state; before the first ChangeState, the enum's default value.</summary>
        public T State
        {
            get { return currentState.state == null ? default(T) : (T)currentState.state; }
        }

        public bool IsInTransition { get { return isInTransition; } }

        public StateMapping CurrentStateMap { get { return currentState; } }

        public MonoBehaviour Component { get { return component; } }

        public static StateMachine<T> Initialize(MonoBehaviour component)
        {
            var engine = component.GetComponent<StateMachineRunner>();
            if (engine == null)
                engine = component.gameObject.AddComponent<StateMachineRunner>();
            return engine.Initialize<T>(component);
        }

        public static StateMachine<T> Initialize(MonoBehaviour component, T startState)
        {
            var machine = Initialize(component);
            machine.ChangeState(startState);
            return machine;
        }
    }

    /// <summary>The component that runs its state machines' Update, LateUpdate and FixedUpdate and
    /// their Enter/Exit coroutines.</summary>
    public class StateMachineRunner : MonoBehaviour
    {
        readonly List<IStateMachine> stateMachineList = new List<IStateMachine>();

        public StateMachine<T> Initialize<T>(MonoBehaviour component) where T : struct, IConvertible, IComparable
        {
            var machine = new StateMachine<T>(this, component);
            stateMachineList.Add(machine);
            return machine;
        }

        void FixedUpdate()
        {
            for (int i = 0; i < stateMachineList.Count; i++)
            {
                var machine = stateMachineList[i];
                if (!machine.IsInTransition && machine.Component.enabled)
                    machine.CurrentStateMap.FixedUpdate();
            }
        }

        void Update()
        {
            for (int i = 0; i < stateMachineList.Count; i++)
            {
                var machine = stateMachineList[i];
                if (!machine.IsInTransition && machine.Component.enabled)
                    machine.CurrentStateMap.Update();
            }
        }

        void LateUpdate()
        {
            for (int i = 0; i < stateMachineList.Count; i++)
            {
                var machine = stateMachineList[i];
                if (!machine.IsInTransition && machine.Component.enabled)
                    machine.CurrentStateMap.LateUpdate();
            }
        }
    }
}
