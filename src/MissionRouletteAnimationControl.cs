/*
 * Drives the roulette text clips on this object's Animation: the fast, middle and stop phases,
 * plus a numbered stop clip chosen by nNum.
 */
using UnityEngine;

public class MissionRouletteAnimationControl : MonoBehaviour {

    public bool bRunMiddleAnimation = false;
    public int nNum = 0;

    public void Run_Fast(float _delayTime)
    {
        // Invoke looks the method up by name, so renaming Run_Fast_Anim stops this from playing
        // anything.
        Invoke("Run_Fast_Anim", _delayTime);
    }

    void Run_Fast_Anim()
    {
        GetComponent<Animation>().Play("text_rolling_fast");
    }

    public void Run_Middle()
    {
        // Plays only after Set_Run_Middle, and not while the middle clip is already running.
        if (bRunMiddleAnimation && GetComponent<Animation>().IsPlaying("text_rolling_middle") == false)
        {
            GetComponent<Animation>().Play("text_rolling_middle");
        }
    }

    public void Run_Stop()
    {
        if (GetComponent<Animation>().IsPlaying("text_rolling_stop") == false)
        {
            GetComponent<Animation>().Play("text_rolling_stop");
        }
    }

    public void Run_Stop_Num()
    {
        // nNum picks the clip; for example, 3 plays roulette_stop_3.
        if (GetComponent<Animation>().IsPlaying("roulette_stop_" + nNum.ToString()) == false)
        {
            GetComponent<Animation>().Play("roulette_stop_" + nNum.ToString());
        }
    }

    public void Run_Stop_End()
    {
        Debug.Log("룰렛이 멈췄다 - ");
    }

    public void Set_Run_Middle()
    {
        bRunMiddleAnimation = true;
    }
}
