/*
 * Plays an Animator state when the prefab state machine enters Start or Stop, and can hold that
 * step until the state has played once. While waiting, Update polls the Animator and calls
 * StepDone when the clip finishes.
 */
using System;
using UnityEngine;

/// <summary>
/// An empty AnimationToPlay turns the entry off; WaitForCompletion decides between Blocking and
/// Handled.
/// </summary>
[Serializable]
public class AnimationEntry
{
    [SerializeField] public string AnimationToPlay;
    [SerializeField] public bool WaitForCompletion = true;
}

[AddComponentMenu("Carrot/Prefab State Machine/Prefab Step Bind To Animation")]
public class CarrotPrefabStepBindToAnimation : CarrotPrefabStepHandler
{
    [SerializeField] public AnimationEntry StartAnimation;
    [SerializeField] public AnimationEntry EndAnimation;

    /// <summary>
    /// Playing and AnimationPlaying are set only for entries that wait, and they are what Update
    /// polls.
    /// </summary>
    private bool Playing = false;
    private string AnimationPlaying;

    public override PrefabStepHandlerResponse HandlePrefabStep(PrefabStateMachineStep state)
    {
        if (state == PrefabStateMachineStep.Start)
        {
            return Activate(StartAnimation);
        }
        else if (state == PrefabStateMachineStep.Stop)
        {
            return Activate(EndAnimation);
        }

        return PrefabStepHandlerResponse.Unhandled;
    }

    public PrefabStepHandlerResponse Activate(AnimationEntry animationEntry)
    {
        PrefabStepHandlerResponse response = PrefabStepHandlerResponse.Unhandled;

        if (string.IsNullOrEmpty(animationEntry.AnimationToPlay))
        {
            return response;
        }

        // Without an Animator on this GameObject, nothing plays and the step is reported
        // Unhandled.
        Animator animator = GetComponent<Animator>();
        if (animator)
        {
            animator.Play(animationEntry.AnimationToPlay);

            if (animationEntry.WaitForCompletion)
            {
                Playing = true;
                AnimationPlaying = animationEntry.AnimationToPlay;
                response = PrefabStepHandlerResponse.Blocking;
            }
            else
            {
                response = PrefabStepHandlerResponse.Handled;
            }
        }

        return response;
    }

    public void Update()
    {
        if (Playing)
        {
            Animator animatorComponent = GetComponent<Animator>();
            if (animatorComponent)
            {
                // Only layer 0 is checked, so the requested state must be playing on the base
                // layer for the step to finish.
                AnimatorStateInfo info = animatorComponent.GetCurrentAnimatorStateInfo(0);

                // normalizedTime is measured in loops, so 1 means one full play of the clip.
                // For example, a 2 second clip ends the step after 2 seconds.
                if (info.IsName(AnimationPlaying) && info.normalizedTime >= 1f)
                {
                    OnAnimationEnd();
                }
            }
        }
    }

    private void OnAnimationEnd()
    {
        // Cleared first so Update stops polling and the step is reported done only once.
        Playing = false;
        Debug.Log("StepDone");
        StepDone();
    }
}
