/* Create Static class for GameObject extension */

using UnityEngine;
using UnityHelper;

public static class GameObjectExtensions
{
    public static T Instantiate<T>( GameObject original ) where T : Component
    {
        return Instantiate<T>( original, null, Vector3.zero, Quaternion.identity, Vector3.one );
    }

    public static T Instantiate<T>( GameObject original, Vector3 position ) where T : Component
    {
        return Instantiate<T>( original, null, position, Quaternion.identity, Vector3.one );
    }

    public static T Instantiate<T>( GameObject original, Quaternion rotation ) where T : Component
    {
        return Instantiate<T>( original, null, Vector3.zero, rotation, Vector3.one );
    }

    /// <summary>
    /// Works with either a component or a GameObject as original. If the clone has no T, instance
    /// is null and the transform calls throw.
    /// </summary>
    public static T Instantiate<T>( Object original, Transform parent, Vector3 position, Quaternion rotation, Vector3 scale ) where T : Component
    {
        Object clone = Object.Instantiate( original );
        T instance = clone as T;
        if( instance == null && clone is GameObject )
            instance = ( (GameObject)clone ).GetComponent<T>();
        // The parent is set before the world position and rotation, so those stay in world space.
        instance.transform.SetParent( parent );
        instance.transform.SetPosition( position );
        instance.transform.SetRotation( rotation );
        instance.transform.SetLocalScale( scale );
        return instance;
    }

    /// <summary>
    /// Find target game object by name from this game object.
    /// </summary>
    /// <param name="other">this game object</param>
    /// <param name="name">target name</param>
    /// <returns></returns>
    public static GameObject FindFromName( this GameObject other, string name )
    {
        Transform t = other.transform.FindFromName( name );
        if( t != null )
            return t.gameObject;

        return null;
    }

    /// <summary>
    /// Delay recycle instance.
    /// </summary>
    /// <param name="other"></param>
    /// <param name="delay">recycle delay</param>
    public static void Recycle( this GameObject other, float delay = 0.0f )
    {
        // Delay is in seconds and is handled by PoolManager.
        PoolManager.Recycle( other, delay );
    }

    /// <summary>
    /// Set layer on this game object by target layer recursively.
    /// </summary>
    /// <param name="other"></param>
    /// <param name="layer"></param>
    /// <param name="setChilderen"></param>
    public static void SetLayer( this GameObject other, int layer, bool setChilderen = false )
    {
        other.layer = layer;
        if( setChilderen )
        {
            Transform trans = other.transform;
            for( int i = 0; i < trans.childCount; ++i )
            {
                // Recurses through every descendant, including inactive ones.
                SetLayer( trans.GetChild( i ).gameObject, layer, setChilderen );
            }
        }
    }

    /// <summary>
    /// Reset transform of this.
    /// </summary>
    /// <param name="other"></param>
    public static void ResetTransform( this GameObject other )
    {
        // Resets to the world origin with identity rotation and unit local scale.
        other.transform.Reset();
    }

    /// <summary>
    /// Reset transform of this.
    /// </summary>
    /// <param name="other"></param>
    public static void ResetLocalTransform( this GameObject other )
    {
        other.transform.ResetLocalTransform();
    }

    /// <summary>
    /// Set name of this.
    /// </summary>
    /// <param name="name"></param>
    public static void SetName( this GameObject other, string name )
    {
        other.name = name;
    }

    public static void SetParent( this GameObject other, Transform parent )
    {
        other.transform.SetParent( parent );
    }

    /// <summary>
    /// Set position of this game object.
    /// </summary>
    /// <param name="position"></param>
    public static void SetPosition( this GameObject other, Vector3 position )
    {
        other.transform.position = position;
    }

    public static void SetRotation( this GameObject other, Vector3 euler )
    {
        other.transform.rotation = Quaternion.Euler( euler );
    }

    /// <summary>
    /// Set scale of this game object.
    /// </summary>
    /// <param name="scale"></param>
    public static void SetLocalScale( this GameObject other, Vector3 scale )
    {
        other.transform.localScale = scale;
    }

    /// <summary>
    /// Set posiiton of this game object.
    /// </summary>
    /// <param name="localPosition"></param>
    public static void SetLocalPosition( this GameObject other, Vector3 localPosition )
    {
        other.transform.localPosition = localPosition;
    }

    /// <summary>
    /// Set rotation of this game object.
    /// </summary>
    /// <param name="euler"></param>
    public static void SetLocalRotation( this GameObject other, Vector3 euler )
    {
        other.transform.localRotation = Quaternion.Euler( euler );
    }
}
