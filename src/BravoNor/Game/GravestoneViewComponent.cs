/*
 * Card gravestone view driven by an Animator. Show fires the enter trigger, sets the spy icon from
 * the card state, and registers for the exit state, whose callback starts the reveal. The reveal
 * signal fires at most once per Show, whether started by that callback or by a direct StartReveal
 * call. Hide fires the hidden trigger and hides the spy icon; Overlaps always answers false.
 */
using BravoNor.Game;
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Common;

namespace BravoNor.Game
{
	public class GravestoneViewComponent : View, GravestoneView
	{
		readonly Signal StartRevealSignal = new Signal();

		bool FiredReveal;
		bool IsShowing;
		bool IsSpyable;

		Animator Animator;
		StateMachineBehaviourListener StateMachineBehaviourListener;
		GravestoneSpyView GravestoneSpy;

		protected override void Awake()
		{
			base.Awake();
			Animator = GetComponent<Animator>();
			GravestoneSpy = GetComponentInChildren<GravestoneSpyView>(true);
			StateMachineBehaviourListener = GetComponent<StateMachineBehaviourListener>();
		}

		public void Show( CardViewState state )
		{	
			IsShowing = true;
			// Reset so that this showing can dispatch its own reveal.
			FiredReveal = false;
			
			IsSpyable = state.CanSpyOnGravestone;
			// On show the icon appears after the spy view's delay; later changes through
			// SetIsSpyable skip the delay.
			SetGravestoneSpyVisibility( IsSpyable, true );
			
			Animator.SetTrigger( AnimatorParameters.EnterTrigger.Id );
			
			StateMachineBehaviourListener.RegisterExitAction( 
				AnimatorStates.ExitState.Id,
				HandleExitStateThatShouldReveal );
		}

		public void Hide()
		{
			IsShowing = false;
			Animator.SetTrigger( AnimatorParameters.HiddenTrigger.Id );
			HideGravestoneSpy();
		}
		
		public bool IsVisible()
		{
			return IsShowing;
		}

		public void SetIsSpyable ( bool isSpyable )
		{
			this.IsSpyable = isSpyable;
			// While hidden the icon is left alone; the next Show reads the spy flag from the card
			// state instead.
			if ( IsShowing ) 
			{
				SetGravestoneSpyVisibility( isSpyable, false );
			}
		}

		private void SetGravestoneSpyVisibility( bool isVisible, bool useDelay )
		{
			// The spy child is optional; without it, spy visibility calls do nothing.
			if (null != GravestoneSpy)
			{
				GravestoneSpy.SetVisibility( isVisible, useDelay);
			}
		}

		private void HideGravestoneSpy()
		{
			if (null != GravestoneSpy)
			{
				GravestoneSpy.Hide();
			}
		}
		
		private void HandleExitStateThatShouldReveal( object sender, StateMachineBehaviourListener.AnimatorEventArgs e )
		{
			StartReveal();
		}

		public void StartReveal()
		{
			if ( !FiredReveal )
			{
				StartRevealSignal.Dispatch();
				FiredReveal = true;
			}
		}

		public Signal GetStartRevealSignal()
		{
			return StartRevealSignal;
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public bool Overlaps(Vector2 point)
		{
			return false;
		}

	}
}
