/*
 * Base class for an in-game tutorial sequence, where Step indexes Contents. Execute hides the
 * previous content, shows Contents[Step], raises OnStepStart and passes the content's Data to the
 * hook for its type. Subclasses fill in the hooks and NextContent. Finished hides the panel, fires
 * OnFinished once and then clears it, and sets IsFinished.
 */
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using UnityEngine.Events;

public class UITutorialInGameBase : MonoBehaviour
{
    public int Step = 0;

    [HideInInspector]
    public TutorialContent Current;
    public BoxCollider BlockCollider;

    public TutorialContent[] Contents;

    public UnityAction<int> OnStepStart = null;
    public UnityAction<int> OnStepFinished = null;
    public UnityAction OnFinished = null;

    public bool IsFinished { get; protected set; }

    public virtual void Execute()
    {
        if (Current != null)
        {
            Current.Visible = false;
        }

        // Nothing checks the bounds here, so Step must already be a valid index into Contents.
        Current = Contents[Step];

        Current.Visible = true;

        OnStepStart?.Invoke(Step);

        // These checks are independent, so Data matching several types would run several hooks.
        if (Current.Data is TutorialScript)
        {
            ExecuteScript(Current.Data as TutorialScript);
        }

        if (Current.Data is TutorialAction)
        {
            ExecuteAction(Current.Data as TutorialAction);
        }

        if (Current.Data is TutorialPicture)
        {
            ExecutePicture(Current.Data as TutorialPicture);
        }
    }

    protected virtual void Finished()
    {
        Current.Visible = false;

        gameObject.SetActive(false);

        OnFinished?.Invoke();
        OnFinished = null;

        IsFinished = true;
    }

    public virtual void NextContent()
    {

    }

    protected virtual void ExecuteScript(TutorialScript target)
    {

    }

    protected virtual void ExecuteAction(TutorialAction target)
    {

    }

    protected virtual void ExecutePicture(TutorialPicture target)
    {

    }

    public virtual void StepFinish()
    {
        OnStepFinished?.Invoke(Step);
    }
}
