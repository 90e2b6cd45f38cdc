/*
 * View exposing its Unity Animator, a trigger setter and a state change listener.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
	public interface MecanimControlledView
	{
		Animator GetAnimator();

		void SetTrigger(global::AnimationParameter trigger);

		StateMachineBehaviourListener GetStateChangeListener();
	}
}
