/*
 * Signal carrying one int argument; declares no members of its own.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Quests.HeroQuest
{
  public class HeroQuestInProgressViewCompletedButtonSignal : Signal<int>
  {
  }
}
