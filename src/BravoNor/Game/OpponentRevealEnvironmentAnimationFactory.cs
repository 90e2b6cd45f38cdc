/*
 * Builds the opponent's environment reveal as a two-step sequence. The first step is the
 * one-time-effect reveal that moves the card to the board, using card, hand and target ids copied
 * from the parameters. The second step is the environment reveal itself.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class OpponentRevealEnvironmentAnimationFactory : MonoBehaviour, RevealEnvironmentEffectAnimationFactory
    {
        public EffectAnimation CreateAnimation(EffectAnimationFactory factory, RevealEnvironmentParameters parameters)
        {
            SequencedEffectAnimation sequenceAnimation = factory.GetEffectAnimationInstance<SequencedEffectAnimation>();

            //Add animation to move card to board first
            RevealOneTimeEffectAnimationFactory animationFactory = GetComponent<RevealOneTimeEffectAnimationFactory>();
            // GetComponent finds the reveal factory on the same GameObject; if the GameObject has
            // none, animationFactory is null and this call throws.
            RevealOneTimeEffectAnimation enemyAnimation = animationFactory.CreateAnimation(factory);
            enemyAnimation.CardId = parameters.CardId;
            enemyAnimation.HandId = parameters.HandId;
            enemyAnimation.TargetId = parameters.TargetId;
            sequenceAnimation.AddAnimation(enemyAnimation);

            //Add animation to show the environment after
            RevealEnvironmentAnimation animation = factory.CreateEffectAnimation<RevealEnvironmentAnimation>();
            animation.Parameters = parameters;
            sequenceAnimation.AddAnimation(animation);

            return sequenceAnimation;
        }
    }
}
