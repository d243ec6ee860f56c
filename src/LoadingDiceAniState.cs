using UnityEngine;

public class LoadingDiceAniState : StateMachineBehaviour
{
    private EffectLabelDelayInput EffectLabel = null;

    // OnStateExit 함수는 애니메이션 클립을 변경하거나 상태를 전환 시킬 때 호출
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		// The label lookup runs only until one is found, and the result is kept for later state
		// exits.
		if(EffectLabel == null)
		{
			// The search covers the animator's siblings, so the animator must have a parent
			// transform.
			EffectLabel = animator.transform.parent.GetComponentInChildren<EffectLabelDelayInput>();
		}

		if(EffectLabel != null)
		{
			EffectLabel.AniExitCallback();
		}
    }
}
