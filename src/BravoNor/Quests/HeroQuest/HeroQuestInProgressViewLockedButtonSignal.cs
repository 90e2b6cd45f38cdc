/*
 * Int-carrying signal; its type alone distinguishes it for injection bindings.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Quests.HeroQuest
{
  public class HeroQuestInProgressViewLockedButtonSignal : Signal<int>
  {
  }
}
