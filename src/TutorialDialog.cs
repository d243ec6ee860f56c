/*
 * Shows the dialog and passes the lines to TutorialScript; a click that arrives once the script is
 * no longer active runs onComplete and hides the dialog.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public sealed class TutorialDialog : MonoBehaviour
{
    [SerializeField] private TutorialScript script = null;

	public void SetScript(List<string> scripts, UnityAction onComplete)
    {
        gameObject.SetActive(true);
        script.SetScript(scripts);
        script.ClickCallback = () =>
        {
            if(!script.IsActive)
            {
                if(onComplete != null)
                {
                    onComplete();
                }
                gameObject.SetActive(false);
            }
        };
    }
}
