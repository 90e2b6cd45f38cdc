/*
 * Supplies a fixed sound event name; the name builder factory returns this builder for lane combat
 * start animations.
 */
namespace BravoNor.Common
{
  public class StartNewLaneCombatSoundEventNameBuilder : SoundEventNameBuilder
  {
    public string EventName => "Play_UI_Game_Lane_Highlight";
  }
}
