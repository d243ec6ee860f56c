/* Create Static class for Transform extension */

using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Find target game object by name from this transform.
    /// </summary>
    /// <param name="other">this transform</param>
    /// <param name="name">target name</param>
    /// <returns></returns>
    public static Transform FindFromName( this Transform other, string name )
    {
        // Searches the whole hierarchy, including inactive objects and this transform itself,
        // depth first, and returns the first exact name match.
        Transform[] children = other.gameObject.GetComponentsInChildren<Transform>( true );
        foreach( var item in children )
        {
            if( item.name.Equals( name ) )
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Reset transform of this.
    /// </summary>
    /// <param name="other"></param>
    public static void Reset( this Transform other )
    {
        other.localPosition = Vector3.zero;
        other.localRotation = Quaternion.identity;
        other.localScale = Vector3.one;

        // Setting the world values after the local ones also moves a child object to the world
        // origin, not just to its parent's origin.
        other.position = Vector3.zero;
        other.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Reset transform of this.
    /// </summary>
    /// <param name="other"></param>
    public static void ResetLocalTransform( this Transform other )
    {
        other.localPosition = Vector3.zero;
        other.localScale = Vector3.one;
        other.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Set this position.
    /// </summary>
    /// <param name="position"></param>
    public static void SetPosition( this Transform other, Vector3 position )
    {
        other.position = position;
    }

    public static void SetLocalPosition( this Transform other, Vector3 position )
    {
        other.localPosition = position;
    }

    /// <summary>
    /// Set rotation of this.
    /// </summary>
    /// <param name="rotation"></param>
    public static void SetRotation( this Transform other, Quaternion rotation )
    {
        other.rotation = rotation;
    }

    public static void SetRotation( this Transform other, Vector3 euler )
    {
        other.rotation = Quaternion.Euler( euler );
    }

    /// <summary>
    /// Set rotation of this.
    /// </summary>
    /// <param name="rotation"></param>
    public static void SetLocalRotation( this Transform other, Quaternion rotation )
    {
        other.localRotation = rotation;
    }

    public static void SetLocalRotation( this Transform other, Vector3 euler )
    {
        other.localRotation = Quaternion.Euler( euler );
    }

    public static void SetLocalScale( this Transform other, Vector3 scale )
    {
        other.localScale = scale;
    }
}
