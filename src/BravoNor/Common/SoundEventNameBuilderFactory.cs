/*
 * Chooses a sound event name builder by checking the animation's runtime type. The first matching
 * check wins. Any other type, and a null animation, gets null.
 */
using Assets.Scripts.Game;
using BravoNor.Game;

namespace BravoNor.Common
{
  public class SoundEventNameBuilderFactory
  {
    public virtual SoundEventNameBuilder CreateBuilder(EffectAnimation effectAnimation)
    {
      if (effectAnimation is UpdatePhaseIndicatorEffectAnimation)
      {
        // This is the only builder that receives the animation itself; the other builders here are
        // created without arguments.
        return new SetGamePhaseIndicatorSoundEventNameBuilder((UpdatePhaseIndicatorEffectAnimation)effectAnimation);
      }

      if (effectAnimation is LaneCombatStartEffectAnimation)
      {
        return new StartNewLaneCombatSoundEventNameBuilder();
      }

      if (effectAnimation is DeductSunAnimation)
      {
        return new DeductSunAnimationSoundEventNameBuilder();
      }

      if (effectAnimation is SetAvailableSunAnimation)
      {
        return new SetAvailableSunAnimationSoundEventNameBuilder();
      }

      return null;
    }
  }
}
