/*
 * Drives the pack's Animator and reports animation milestones as signals. Awake caches the
 * Animator and listener. Start registers for exits from states tagged Complete, and those exits
 * dispatch AnimFinishedSignal. PlayOpen fires the open trigger, and TriggerBreakApart only
 * dispatches BreakApartSignal.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.PackOpening
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(StateMachineBehaviourListener))]
	public class PackView : View
	{
	    public SpriteRenderer PackSprite;

	    public Signal BreakApartSignal = new Signal();
	    public Signal AnimFinishedSignal = new Signal();

	    private StateMachineBehaviourListener AnimationListener;
	    private Animator Animator;

		protected override void Awake()
		{
		    base.Awake();

		    Animator = GetComponent<Animator>();
		    AnimationListener = GetComponent<StateMachineBehaviourListener>();
		}

	    protected override void Start()
	    {
		    // The exit action is registered in Start, which Unity runs after every Awake. By then
		    // AnimationListener has been cached, so it is not null here.
		    AnimationListener.RegisterExitAction(AnimatorTags.Complete.Id, HandleAnimationFinished);

		    base.Start();
	    }

	    public void SetPackSprite(Sprite sprite)
	    {
		    PackSprite.sprite = sprite;
	    }

	    public void PlayOpen()
	    {
		    Animator.SetTrigger(AnimatorParameters.OpenTrigger.Id);
	    }

	    public void TriggerBreakApart()
	    {
		    BreakApartSignal.Dispatch();
	    }

	    /// <summary>
	    /// The handler ignores the sender and arguments, so the signal carries no data about which
	    /// state ended.
	    /// </summary>
	    private void HandleAnimationFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs args)
	    {
		    AnimFinishedSignal.Dispatch();
	    }
	}
}
