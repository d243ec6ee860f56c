using UnityEngine;

// Copy a generic reference singleton class
public class Singleton<T> where T: class, new()
{
	// instance super class reference(?) variable
	protected static T instance = null;
	
	// padlock object for thread safe implementation
	protected static readonly object padlock = new object ();
	
	// default constructor
	public Singleton ()
	{
	}
	
	// reference singleton accessor property
	public static T Instance
	{
		// The lock covers only the lazy creation; the private setter below runs without it.
		get {
			// don't proceed without seizing a lock object
			// so that any threads share any T instance
			lock (padlock)
			{
				if (instance == null)
				{
					instance = new T();
				}
				
				return instance;
			}			
		}
		private set {
			instance = value;
		}
	}
	
	/// <summary>
	/// Swaps in a fresh T. Any reference taken earlier keeps pointing at the old object.
	/// </summary>
	public virtual void Clear()
	{
		Instance = null;
		Instance = new T();
	}
}
