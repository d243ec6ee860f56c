/*
 * Provides a MonoBehaviour singleton for each subclass type T, with static state kept separately
 * for each T. Instance finds or creates the object lazily, Awake destroys duplicates, and types
 * marked with a true PersistentAttribute survive scene loads. Each Create registers the instance
 * in RootManager's SingletonList. Once the shared IsApplicationTerminating flag is set, Instance
 * returns null.
 */
using UnityEngine;
using System;
using UnityHelper.Network;

namespace UnityHelper
{
    [AttributeUsage( AttributeTargets.Class, Inherited = true )]
    public class PersistentAttribute : Attribute
    {
        public readonly bool Persistent = false;

        public PersistentAttribute( bool persistent )
        {
            Persistent = persistent;
        }
    }

    /// <summary>
    /// Mono singleton.
    /// </summary>
    public abstract class MonoSingleton<T> : BaseMonoBehaviour
        where T : MonoSingleton<T>
    {
        private static bool instantiated = false;
        private static T instance;

        private bool persistent = false;

        protected MonoSingleton()
        { }

        public static T Instance
        {
            get
            {
                // Once terminating, this returns null instead of creating an object.
                if( BaseMonoBehaviour.IsApplicationTerminating )
                {
                    return null;
                }

                if( MonoSingleton<T>.instance == null )
                {
                    Create();
                }

                return MonoSingleton<T>.instance;
            }
        }

        public static void Create()
        {
            if( MonoSingleton<T>.instance == null )
            {
                // An existing object of type T is adopted before a new one is made; if there are
                // several, the first one found wins.
                T[] instances = FindObjectsOfType<T>();
                if( instances.Length > 0 )
                {
                    MonoSingleton<T>.instance = instances[0];
                }
                else
                {
                    GameObject holder = new GameObject( string.Format( "{0}", typeof( T ).Name ) );
                    // AddComponent runs Awake at once on the new active object, which sets
                    // instance and instantiated and calls OnAwake, so the check below skips a
                    // second OnAwake.
                    MonoSingleton<T>.instance = holder.AddComponent<T>();
                }

                if( !MonoSingleton<T>.instantiated )
                {
					var persistentAttribute = Attribute.GetCustomAttribute(typeof(T), typeof(PersistentAttribute)) as PersistentAttribute;
					if ( persistentAttribute != null && persistentAttribute.Persistent )
                    {
                        ( (MonoSingleton<T>)instance ).persistent = persistentAttribute.Persistent;
                        DontDestroyOnLoad( MonoSingleton<T>.instance.gameObject );
                    }
                    MonoSingleton<T>.instance.OnAwake();
                }
                MonoSingleton<T>.instantiated = true;

                // instance is already assigned here, so when T is RootManager this nested Instance
                // call finds it rather than creating another.
                MonoSingleton<RootManager>.Instance.SingletonList.Add( MonoSingleton<T>.instance );
            }
        }

        public static void Destroy()
        {
            // Only the flag is reset here; instance is cleared later in OnDestroy, when the
            // deferred destroy actually happens.
            if( instantiated && instance != null )
            {
                GameObject.Destroy( instance.gameObject );
            }
            instantiated = false;
        }

        void Awake()
        {
            // Another instance is already created.
			if ( instantiated && (instance != this) )
            {
                // A second object of type T destroys its whole GameObject, not just this
                // component.
                Destroy( gameObject );
                return;
            }

            if( !MonoSingleton<T>.instantiated )
            {
                instance = this as T;
				var persistentAttribute = Attribute.GetCustomAttribute(typeof(T), typeof(PersistentAttribute)) as PersistentAttribute;
				if ( persistentAttribute != null && persistentAttribute.Persistent )
                {
                    persistent = persistentAttribute.Persistent;
                    DontDestroyOnLoad( gameObject );
                }
                OnAwake();
            }
            instantiated = true;
        }

        protected virtual void OnDestroy()
        {
            if( instance == this )
            {
                instantiated = false;
                instance = null;
            }

            // Destroying a persistent singleton sets the shared terminating flag, after which
            // every Instance getter returns null.
            if( persistent )
            {
                IsApplicationTerminating = true;
            }
        }

        protected virtual void OnApplicationQuit()
        {
            IsApplicationTerminating = true;
        }

        protected virtual void OnAwake()
        {
            // impiment in child here
        }
    }
}
