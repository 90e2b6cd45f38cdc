/*
 * Clears all quest progress through QuestProgressProvider, then reloads available quests and syncs
 * with SyncLevelRequired.AlwaysTry; clearing runs first so the reload follows the cleared state.
 */
using BravoNor.Application;
using strange.extensions.command.impl;
using BravoNor.Engine.Utilities;

namespace BravoNor.Quests
{
    public class DebugResetQuestsCommand : HeroesCommand
    {
        [Inject] public QuestProvider QuestProvider { private get; set; }
        [Inject] public QuestProgressProvider QuestProgressProvider { private get; set; }

        public override void Execute()
        {
            QuestProgressProvider.UnsafeClearAllProgress();
            QuestProvider.LoadAvailableQuestsAndSync(new QuestProviderImpl.IsolatedSyncRequest
            {
                LevelRequired = SyncLevelRequired.AlwaysTry
            });
        }
    }
}
