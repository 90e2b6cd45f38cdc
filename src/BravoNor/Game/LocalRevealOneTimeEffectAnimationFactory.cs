/*
 * Unity component that asks the shared effect factory for a LocalRevealOneTimeEffectAnimation.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class LocalRevealOneTimeEffectAnimationFactory : MonoBehaviour, RevealOneTimeEffectAnimationFactory
	{
		public RevealOneTimeEffectAnimation CreateAnimation(EffectAnimationFactory factory)
		{
			return factory.CreateEffectAnimation<LocalRevealOneTimeEffectAnimation>();
		}
	}
}
