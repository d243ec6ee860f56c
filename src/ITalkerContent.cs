/*
 * Talker content is filled from TalkerData, reports its size, and takes a position.
 */
using UnityEngine;

public interface ITalkerContent
{
    void Set(UIBlueMarbleTalker.TalkerData data);
    Vector2 GetSize(); 
    void SetPosition(Vector2 position);
}
