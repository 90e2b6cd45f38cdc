/*
 * Registers the in-game quest types with the injector. The active quest list and the entity getter
 * factory are shared singletons. The notifier and the constraint, processor and incrementer
 * factories are built anew for each request.
 */
using BravoNor.Quests;
using BravoNor.Quests.QuestConstraints;
using strange.extensions.injector.api;
using BravoNor.Application;

namespace BravoNor.Game
{
    public class InGameQuestBinder : MvcsContextBinder
    {
        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ActiveInGameQuests>().ToSingleton();

            injectionBinder.Bind<EntityGetterFactory>().ToSingleton();
            injectionBinder.Bind<QuestTriggerNotifier>().To<QuestTriggerNotifier>();
            injectionBinder.Bind<QuestConstraintFactory>().To<QuestConstraintFactory>();
            injectionBinder.Bind<QuestProcessorFactory>().To<QuestProcessorFactory>();
            injectionBinder.Bind<QuestIncrementerFactory>().To<QuestIncrementerFactory>();
        }
    }
}
