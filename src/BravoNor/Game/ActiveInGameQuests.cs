/*
 * Keeps the quests active in the current game. Each activation builds a processor from the
 * injected factory, subscribes that processor's ProcessEffect to the quest's trigger through the
 * notifier and router, and stores the processor.
 */
namespace BravoNor.Game {

	using UnityEngine;
	using System.Collections.Generic;
	using System.Linq;
	using strange.extensions.command.api;

	using Engine;
	using Quests;

	public class ActiveInGameQuests
	{

		[Inject]
		public QuestProcessorFactory ProcessorFactory { private get; set; }

		[Inject]
		public EffectRouter Router { private get; set; }

		[Inject]
		public QuestTriggerNotifier Notifier { private get; set; }

		private readonly List<QuestProcessor> Processors = new List<QuestProcessor>();

		public void ActivateQuest( string questId, QuestDefinition quest )
		{
			
			QuestProcessor processor = ProcessorFactory.CreateQuestProcessor(questId, quest);
			Notifier.RegisterForEffects(quest.Trigger, Router, processor.ProcessEffect);
			Processors.Add(processor);
		}

		public List<QuestProcessor> GetProcessors()
		{
			// Returns a copy made by ToList, so callers can't add or remove stored processors
			// through it.
			return Processors.ToList();
		}
	}
}
