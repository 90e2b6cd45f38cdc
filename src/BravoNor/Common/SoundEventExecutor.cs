/*
 * Plays the sound for an effect animation. It asks the injected factory for audio event parameters
 * and posts them to the sound manager.
 */
using BravoNor.Game;

namespace BravoNor.Common
{
  public class SoundEventExecutor
  {
    [Inject]
    public SoundManagerInterface SoundManager { private get; set; }

    [Inject]
    public AudioEventParametersFactory AudioEventParametersFactory { private get; set; }

    public virtual void Execute(EffectAnimation animation)
    {   
      var audioEventParameters = this.GetAudioEventParameters(animation);
      // When the factory returns null for this animation, no audio event is posted.
      if (audioEventParameters != null)
      {
        this.SoundManager.PostAudioEvent(audioEventParameters);
      }
    }

    private AudioEventParameters GetAudioEventParameters(EffectAnimation animation)
    {
      return this.AudioEventParametersFactory.CreateAudioEventParameters(animation);
    }
  }
}
