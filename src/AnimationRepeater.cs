using UnityEngine;

/// <summary>
/// This component acts as a very primitive finite state machine behaviour.
/// To use A state must call "RepeatStart" and "RepeatEnd" in the state transition onto itself. Then, by setting a configurable integer parameter on the animator
/// the animation will repeat for that number of loops set in that parameter Looping infinitely with negative one A normal instance of this class will have 0, running through this state once.
/// </summary>
public class AnimationRepeater : MonoBehaviour
{
    [SerializeField]
    [JetBrains.Annotations.UsedImplicitly]
    private string LoopParam = "LoopCount";

    private Animator TargetAnimator;
    private float? RepeatStartNormTime;
    private int LoopParamId;

    /// <summary>
    /// Records the loop start time once; later calls are ignored until the loop ends. During a
    /// transition, the next state is read because the repeat state is still being entered.
    /// </summary>
    public void RepeatStart()
    {
        AnimatorStateInfo animState = TargetAnimator.IsInTransition(0)
            ? TargetAnimator.GetNextAnimatorStateInfo(0)
            : TargetAnimator.GetCurrentAnimatorStateInfo(0);

        if (RepeatStartNormTime != null)
        {
            return;
        }

        RepeatStartNormTime = animState.normalizedTime;
    }

    public void RepeatEnd()
    {
        if (RepeatStartNormTime == null)
        {
            return;
        }

        // A count of 0 clears the start and plays on without a replay. A negative count replays
        // without end; a count of 2 gives two replays, then stops.
        int repeatCount = TargetAnimator.GetInteger(LoopParamId);
        if (repeatCount == 0)
        {
            RepeatStartNormTime = null;
            return;
        }

        AnimatorStateInfo animState = TargetAnimator.GetCurrentAnimatorStateInfo(0);

        TargetAnimator.Play(animState.shortNameHash, 0, RepeatStartNormTime.Value);
        if (repeatCount > 0)
        {
            TargetAnimator.SetInteger(LoopParamId, repeatCount - 1);
        }
    }
    
    /// <summary>
    /// The animator is fetched in Start, so calling RepeatStart before Start hits a null reference.
    /// </summary>
    private void Start ()
    {
        TargetAnimator = GetComponent<Animator>();
        LoopParamId = Animator.StringToHash(LoopParam);
    }
}
