/*
 * Tracks hand tween animations so callers can wait for them or cancel them. Entries stay in the
 * list after finishing and are dropped only by CancelRunningCardAnimations, so the runner is idle
 * when every tracked entry reports completed.
 */
using System.Collections.Generic;
using System.Collections;
using System;

namespace BravoNor.Game
{
	public class HandAnimationRunner
	{
		private readonly List<TweenCardEffectAnimation> Animations = new List<TweenCardEffectAnimation> ();

		public void Add(TweenCardEffectAnimation animation)
		{
			Animations.Add (animation);
		}

		public bool IsIdle()
		{
			for( int i = 0; i < Animations.Count; i++ )
			{
				// Holds the completion state; false means this animation is still running.
				bool isRunning = Animations[i].IsCompleted();

				if( isRunning == false )
				{
					return false;
				}
			}

			return true;
		}

		public void CancelRunningCardAnimations()
		{
			for( int i = 0; i < Animations.Count; i++ )
			{
				TweenCardEffectAnimation animation = Animations[i];
				if( animation.IsCompleted() == false )
				{
					animation.Cancel();
				}
			}
			// Clearing after cancelling leaves an empty runner, which is idle until new animations
			// are added.
			Animations.Clear ();
		}

		public void CancelRunningCardAnimationForCard( CardView card )
		{
			for( int i = 0; i < Animations.Count; i++ )
			{
				TweenCardEffectAnimation animation = Animations[i];
				if( animation == null )
				{
					continue;
				}

				if (animation.MoveCardView != card)
				{
					continue;
				}

				if( animation.IsCompleted() == false )
				{
					animation.Cancel();
				}
			}
		}

		/// <summary>
		/// Coroutine step that yields while any tracked animation is incomplete, then runs the
		/// callback once; with nothing tracked it runs immediately.
		/// </summary>
		public IEnumerator CallWhenIdle( Action callback )
		{
			while( IsIdle() == false )
			{
				yield return null;
			}
			callback.Invoke();
		}
	}
}
