/*
 * Shows two names on the result screen. Three seconds after each enable it stops ResultAni and
 * fires OnEndResult, which is cleared after it runs, so it fires only once per assignment.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public sealed class UITutorialResultCharacter : MonoBehaviour
{
    [SerializeField]
    private UILabel nameLabel1;

    [SerializeField]
    private UILabel nameLabel2;

    public UnityAction OnEndResult;
    public Animation ResultAni;


    public void SetName1(string text)
    {
        nameLabel1.text = text;
    }

    public void SetName2(string text)
    {
        nameLabel2.text = text;
    }

    public void ShowEndResult()
    {
        if(OnEndResult != null)
        { OnEndResult(); }

        OnEndResult = null;
    }

    private void OnEnable()
    {
        StartCoroutine(AniStop());
    }

    IEnumerator AniStop()
    {
        yield return new WaitForSeconds(3f);
        ResultAni.Stop();
        ShowEndResult();
    }
}
