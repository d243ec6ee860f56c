/*
 * Base for one step run by CPlayerAction: Create builds a task with its actor and arguments, then
 * the runner calls Enter, polls Update until it returns true, and calls Release.
 */
using UnityEngine;

/// <summary>
/// CPlayerAction 이 포함한 명령들
/// </summary>
public class CTask
{
    public bool isEnterDone;
    protected GameObject Actor { get; set; }
    public object[] Params { get; set; }

    private void SetParam(GameObject actor, object[] param)
    {
        Actor = actor;
        Params = param;
    }

    public virtual void Enter()
    {
        isEnterDone = false;
    }

    public virtual bool Update(float deltaTime)
    {
        // The base finishes once a subclass sets isEnterDone to true.
        return isEnterDone;
    }

    public virtual void Release()
    {
    }

    public static T Create<T>(GameObject actor, params object[] param) where T : CTask, new()
    {
        var task = new T();
        task.SetParam(actor, param);
        return task;
    }
}
