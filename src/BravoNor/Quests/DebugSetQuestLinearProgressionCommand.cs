/*
 * Sets quest progress to an injected linear position for debugging. It first dispatches the quest
 * reset signal, then applies Progress through QuestProgressUtils, then reloads available quests
 * and syncs with AlwaysTry.
 */
using BravoNor.Application;
using BravoNor.Engine.Utilities;
using UnityEngine;
using strange.extensions.command.impl;

namespace BravoNor.Quests
{
    public class DebugSetQuestLinearProgressionCommand : HeroesCommand
    {
        [Inject] public int Progress { private get; set; }
        [Inject] public DebugResetQuestsSignal DebugResetQuestsSignal { private get; set; }
        [Inject] public QuestProgressUtils QuestProgressUtils { private get; set; }
        [Inject] public QuestProvider QuestProvider { private get; set; }

        public override void Execute()
        {
            // Reset is dispatched first so that the linear progress is written after the reset
            // signal's listeners have run.
            DebugResetQuestsSignal.Dispatch();
            QuestProgressUtils.UnsafeSetLinearQuestProgress(Progress);

            QuestProvider.LoadAvailableQuestsAndSync(new QuestProviderImpl.IsolatedSyncRequest
            {
                LevelRequired = SyncLevelRequired.AlwaysTry
            });
        }
    }
}
