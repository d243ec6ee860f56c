// Stand-in for MonsterLove's StateMachine (MonsterLove.StateMachine, a Unity state machine library), with what
// the game calls: StateMachine<T>.Initialize(owner), ChangeState and State, and the StateMachineRunner component
// on the owner's object. Initialize binds the owner's methods (its class's and its base classes') named
// <State>_Enter, <State>_Exit, <State>_Update and <State>_LateUpdate by reflection; an Enter that returns
// IEnumerator runs as a coroutine on the runner, and a change asked for meanwhile waits until it has ended. The
// runner calls the current state's Update and LateUpdate while the owner is enabled and no Enter runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MonsterLove.StateMachine
{
    public class StateMachine<T> where T : struct, IConvertible, IComparable
    {
        /// <summary>The methods the owner has for one state (null where it has none).</summary>
        class Methods
        {
            public T state;
            public Action Enter, Exit, Update, LateUpdate;
            public Func<IEnumerator> EnterRoutine;
        }

        readonly StateMachineRunner runner;
        readonly MonoBehaviour owner;
        readonly Dictionary<T, Methods> states = new Dictionary<T, Methods>();
        Methods current;
        bool entering;
        IEnumerator waiting;

        StateMachine(StateMachineRunner runner, MonoBehaviour owner)
        {
            this.runner = runner;
            this.owner = owner;
            foreach (T value in Enum.GetValues(typeof(T)))
                states[value] = new Methods { state = value };

            // The owner's own class first, then its base classes (a state method that a class declares wins over a
            // base class's of the same name).
            var bound = new HashSet<string>();
            for (Type type = owner.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    string[] names = method.Name.Split('_');
                    if (names.Length < 2 || method.GetParameters().Length != 0 || !Enum.IsDefined(typeof(T), names[0]) || !bound.Add(names[0] + "_" + names[1]))
                        continue;
                    Methods m = states[(T)Enum.Parse(typeof(T), names[0])];
                    switch (names[1])
                    {
                        case "Enter":
                            if (method.ReturnType == typeof(IEnumerator)) m.EnterRoutine = (Func<IEnumerator>)method.CreateDelegate(typeof(Func<IEnumerator>), owner);
                            else m.Enter = (Action)method.CreateDelegate(typeof(Action), owner);
                            break;
                        case "Exit": m.Exit = (Action)method.CreateDelegate(typeof(Action), owner); break;
                        case "Update": m.Update = (Action)method.CreateDelegate(typeof(Action), owner); break;
                        case "LateUpdate": m.LateUpdate = (Action)method.CreateDelegate(typeof(Action), owner); break;
                    }
                }
        }

        /// <summary>The current state; before the first ChangeState, the enum's default value.</summary>
        public T State { get { return current == null ? default(T) : current.state; } }

        public void ChangeState(T newState)
        {
            Methods next = states[newState];
            if (current == next)
                return;
            if (waiting != null)
            {
                runner.StopCoroutine(waiting);
                waiting = null;
            }
            if (entering)
            {
                waiting = WaitForEnter(newState);
                runner.StartCoroutine(waiting);
                return;
            }

            if (current != null && current.Exit != null)
                current.Exit();
            current = next;
            if (next.EnterRoutine != null)
            {
                entering = true;
                runner.StartCoroutine(Enter(next));
            }
            else if (next.Enter != null)
                next.Enter();
        }

        IEnumerator Enter(Methods state)
        {
            yield return runner.StartCoroutine(state.EnterRoutine());
            entering = false;
        }

        IEnumerator WaitForEnter(T newState)
        {
            while (entering)
                yield return null;
            waiting = null;
            ChangeState(newState);
        }

        // The runner's frame: the current state's Update or LateUpdate.
        internal void Run(bool late)
        {
            if (entering || current == null || !owner.enabled)
                return;
            Action call = late ? current.LateUpdate : current.Update;
            if (call != null)
                call();
        }

        public static StateMachine<T> Initialize(MonoBehaviour component)
        {
            StateMachineRunner runner = component.GetComponent<StateMachineRunner>();
            if (runner == null)
                runner = component.gameObject.AddComponent<StateMachineRunner>();
            var machine = new StateMachine<T>(runner, component);
            runner.machines.Add(machine.Run);
            return machine;
        }
    }

    /// <summary>The component that runs its state machines' Update and LateUpdate and their Enter coroutines.</summary>
    public class StateMachineRunner : MonoBehaviour
    {
        internal readonly List<Action<bool>> machines = new List<Action<bool>>();

        void Update()
        {
            for (int i = 0; i < machines.Count; i++)
                machines[i](false);
        }

        void LateUpdate()
        {
            for (int i = 0; i < machines.Count; i++)
                machines[i](true);
        }
    }
}
