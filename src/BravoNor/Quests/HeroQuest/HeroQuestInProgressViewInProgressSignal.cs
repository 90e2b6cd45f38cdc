/*
 * Signal type with a single int payload and no added members.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Quests.HeroQuest
{
  public class HeroQuestInProgressViewInProgressSignal : Signal<int>
  {
  }
}
