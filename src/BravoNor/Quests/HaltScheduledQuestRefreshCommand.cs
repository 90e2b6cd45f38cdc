/*
 * Command that tells the quest provider to stop its scheduled quest resync.
 */
using strange.extensions.command.impl;
using BravoNor.Application;

namespace BravoNor.Quests {

public class HaltScheduledQuestRefreshCommand : HeroesCommand
  {
    [Inject]
    public QuestProvider QuestProvider { private get; set; }

    public override void Execute ()
    {
      QuestProvider.HaltScheduledResync();
    }
  }

}
