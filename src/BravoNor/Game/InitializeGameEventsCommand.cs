/*
 * Builds the game-event record processors for the current node. After the factories are mapped,
 * each event config in the node is offered to a pre-animation and a post-animation factory lookup.
 * Each factory that is found adds its processor to the matching injected record processor.
 */
namespace BravoNor.Game {

	using BravoNor.Core.Data;
	using BravoNor.Application;

	using strange.extensions.injector.api;

	public class InitializeGameEventsCommand : TimedCommand{

		[Inject(GameEventRecordProcessorKeys.PostAnimation)]
		public GameEventRecordProcessor PostAnimationRecordProcessor { private get; set; }

		[Inject(GameEventRecordProcessorKeys.PreAnimation)]
		public GameEventRecordProcessor PreAnimationRecordProcessor { private get; set; }

		[Inject]
		public CurrentNodeConfigGrabber Graboid { private get; set; }

		[Inject]
		public GameEventRecordProcessorFactoryMap GameEventRecordProcessorFactoryMap { private get; set; }

		protected override void OnExecute( ) {

			var node = Graboid.GrabCurrentConfig();

			// Factories must be mapped before any lookup in AddGameEventProcessors.
			GameEventRecordProcessorFactoryMap.MapFactories();

			AddGameEventProcessors(node);
		}

		private void AddGameEventProcessors( NodeConfig node ) {
			foreach (var gameEvent in node.GameEvents) {
				AddProcessor(gameEvent);
			}
		}

		private void AddProcessor( GameEventConfig config ) {
			// The pre-animation processor is added before the post-animation one for each event,
			// in the node's event order.
			AddPreAnimationProcessor(config);
			AddPostAnimationProcessor(config);
		}

		private void AddPostAnimationProcessor( GameEventConfig config ) {

			var eventProcessorFactory = GameEventRecordProcessorFactoryMap.GetPostAnimationFactory(config);

			// A null factory means no processor for this phase, so an event may get one, both or
			// neither.
			if (eventProcessorFactory != null) {
				PostAnimationRecordProcessor.AddProcessor(eventProcessorFactory.CreateProcessor(config));
			}
		}

		private void AddPreAnimationProcessor( GameEventConfig config ) {
			var eventProcessorFactory = GameEventRecordProcessorFactoryMap.GetPreAnimationFactory(config);

			if (eventProcessorFactory != null) {
				PreAnimationRecordProcessor.AddProcessor(eventProcessorFactory.CreateProcessor(config));
			}
		}
	}
}
