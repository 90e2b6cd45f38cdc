/*
 * Unity component that gets a RevealEnvironmentAnimation from the given effect animation factory
 * and sets its parameters before returning it.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class LocalRevealEnvironmentAnimationFactory : MonoBehaviour, RevealEnvironmentEffectAnimationFactory
	{
		public EffectAnimation CreateAnimation(EffectAnimationFactory factory, RevealEnvironmentParameters parameters)
		{
			RevealEnvironmentAnimation animation = factory.CreateEffectAnimation<RevealEnvironmentAnimation>();
			animation.Parameters = parameters;
			return animation;
		}
	}
}
