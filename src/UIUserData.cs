using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data a UI object carries for its click handlers: a number (m_Tag: a slot, a deck number, a hero
/// index) and values by key ("data_character", "data_ooparts", "IsNPCHero", ...).
/// </summary>
public class UIUserData : MonoBehaviour
{
    public int m_Tag;

    private Dictionary<string, object> m_Values = new Dictionary<string, object>();

    /// <summary>Keeps value under key, replacing what the key held.</summary>
    public void SetValue(string key, object value)
    {
        m_Values[key] = value;
    }

    /// <summary>The value kept under key, or null when the key holds nothing.</summary>
    public object GetValue(string key)
    {
        object value;
        return m_Values.TryGetValue(key, out value) ? value : null;
    }

    public bool ContainsKey(string key)
    {
        return m_Values.ContainsKey(key);
    }

    /// <summary>Forgets every value (m_Tag stays).</summary>
    public void KeyValueClear()
    {
        m_Values.Clear();
    }
}
