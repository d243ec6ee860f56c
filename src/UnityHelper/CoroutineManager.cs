/*
 * A persistent singleton whose static helpers start coroutines on its shared instance. Code
 * without its own MonoBehaviour can use them to wait on an AsyncOperation, a nested routine or a
 * delay and then run a callback. Destroying it stops every coroutine it is running.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

namespace UnityHelper
{
    /// <summary>
    /// Coroutine manager.
    /// </summary>
    [Persistent( true )]
    public sealed class CoroutineManager : MonoSingleton<CoroutineManager>
    {
		protected override void OnDestroy()
		{
			StopAllCoroutines();

			Debug.Log( "CoroutineManager.OnDestroy() : All coroutines stopped." );

			base.OnDestroy();
		}

		private IEnumerator Run( AsyncOperation operation, UnityAction<AsyncOperation> callback )
        {
            // Waits one frame at a time until the operation reports done, then passes it to the
            // callback if one was given.
            UnityAction<AsyncOperation> tempCallback = callback;
            while( !operation.isDone ) yield return null;
            if( tempCallback != null )
            {
                tempCallback( operation );
            }
        }

		private IEnumerator Run( IEnumerator routine, UnityAction callback )
        {
            // Yielding the nested coroutine resumes only after the routine finishes, so the
            // callback runs last.
            yield return Instance.StartCoroutine( routine );
            if( callback != null )
            {
                callback();
            }
        }

        private IEnumerator WaitForSeconds( float seconds, UnityAction callback )
        {
            // With a zero or negative delay nothing is yielded, so the callback runs inside the
            // StartCoroutine call in Start, before Start returns.
            if( seconds > 0.0f )
            {
                yield return new WaitForSeconds( seconds );
            }
            if( callback != null )
            {
                callback();
            }
        }

        /// <summary>
        /// Start the specified delay and callback asyncrhonously.
        /// </summary>
        /// <param name="delay">Delay.</param>
        /// <param name="callback">Callback.</param>
        public static void Start( float delay, UnityAction callback )
        {
            Instance.StartCoroutine( Instance.WaitForSeconds( delay, callback ) );
        }

        /// <summary>
        /// Run the specified routine.
        /// </summary>
        /// <param name="routine">Routine.</param>
		public static Coroutine Run(IEnumerator routine)
        {
			// A null routine starts nothing and returns null.
			if( routine == null )
			{
				return null;
			}
            return Instance.StartCoroutine( routine );
        }

        /// <summary>
        /// Starts the coroutine.
        /// </summary>
        /// <param name="operation">Operation.</param>
        /// <param name="callback">Callback.</param>
        public static void StartCoroutine( AsyncOperation operation, UnityAction<AsyncOperation> callback )
        {
            // A null operation or routine is ignored, and its callback is never called.
            if( operation == null ) return;
            Instance.StartCoroutine( Instance.Run( operation, callback ) );
        }

        /// <summary>
        /// Starts the coroutine.
        /// </summary>
        /// <param name="routine">Routine.</param>
        /// <param name="callback">Callback.</param>
        public static void StartCoroutine( IEnumerator routine, UnityAction callback )
        {
            if( routine == null ) return;
            Instance.StartCoroutine( Instance.Run( routine, callback ) );
        }
    }
}
