/*
 * Maps each game event config type to the factory that builds its record processors. It keeps two
 * separate tables, one for processors run before animation and one for processors run after.
 * MapFactories must be called after injection fills the factory properties and before any lookup,
 * because both maps start empty. Lookups use the config's exact runtime type, so a subclass of a
 * mapped config finds nothing.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;

namespace BravoNor.Game
{
	public class GameEventRecordProcessorFactoryMap
	{
		readonly FactoryMap PreAnimationFactoryMap = new FactoryMap();
		readonly FactoryMap PostAnimationFactoryMap = new FactoryMap ();

		public GameEventRecordProcessorFactoryMap ()
		{
		}

		[Inject]
		public FTUEMessageRecordProcessorFactory FTUEMessageRecordProcessorFactory { private get; set; }

		[Inject]
		public DragCardToLaneTutorialRecordProcessorFactory DragCardToLaneTutorialRecordProcessorFactory { private get; set; }

		[Inject]
		public CutsceneEventRecordProcessorFactory CutsceneEventRecordProcessorFactory { private get; set; }

		[Inject]
		public CombatTutorialRecordProcessorFactory CombatTutorialRecordProcessorFactory { private get; set; }

		[Inject]
		public EnableSurprisePhaseRecordProcessorFactory EnableSurprisePhaseRecordProcessorFactory { private get; set; }

		[Inject]
		public HeroIntroductionRecordProcessorFactory HeroIntroductionRecordProcessorFactory { private get; set; }

		[Inject]
		public ScrimEventRecordProcessorFactory ScrimEventRecordProcessorFactory { private get; set; }

		[Inject]
		public TelemetryEventRecordProcessorFactory TelemetryEventRecordProcessorFactory { private get; set; }

        [Inject]
        public PointerEventRecordProcessorFactory PointerEventRecordProcessorFactory { private get; set; }

        [Inject]
        public SuggestedActionRecordProcessorFactory SuggestedActionRecordProcessorFactory { private get; set; }

		[Inject]
		public DrawCardCalloutRecordProcessorFactory DrawCardCalloutRecordProcessorFactory { private get; set; }


		public void MapFactories()
		{
			MapAllPreAnimationFactories ();
			MapAllPostAnimationFactories ();
		}

		void MapAllPreAnimationFactories()
		{
			// Draw-card callouts are the only pre-animation mapping; every other config type here
			// is post-animation.
			MapPreAnimationFactory<DrawCardCalloutConfig> (DrawCardCalloutRecordProcessorFactory);
		}

		void MapAllPostAnimationFactories()
		{
			MapPostAnimationFactory<MessageEventConfig>(FTUEMessageRecordProcessorFactory);
			MapPostAnimationFactory<DragCardToLaneTutorialEventConfig>(DragCardToLaneTutorialRecordProcessorFactory);
			MapPostAnimationFactory<CutsceneEventConfig> (CutsceneEventRecordProcessorFactory);
			MapPostAnimationFactory<CombatTutorialConfig> (CombatTutorialRecordProcessorFactory);
			MapPostAnimationFactory<EnableSurprisePhaseConfig> (EnableSurprisePhaseRecordProcessorFactory);
			MapPostAnimationFactory<HeroIntroductionConfig> (HeroIntroductionRecordProcessorFactory);
			MapPostAnimationFactory<ScrimConfig> (ScrimEventRecordProcessorFactory);
			MapPostAnimationFactory<TelemetryConfig> (TelemetryEventRecordProcessorFactory);
            MapPostAnimationFactory<PointerEventConfig> (PointerEventRecordProcessorFactory);
            MapPostAnimationFactory<SuggestedActionTelemetryConfig> (SuggestedActionRecordProcessorFactory);
		}

		void MapPreAnimationFactory<T>(GameEventRecordProcessorFactory factory) where T : GameEventConfig
		{
			// The indexer overwrites, so mapping the same type twice keeps the last factory
			// instead of throwing.
			PreAnimationFactoryMap[typeof(T)] = factory;
		}

		void MapPostAnimationFactory<T>(GameEventRecordProcessorFactory factory) where T : GameEventConfig
		{
			PostAnimationFactoryMap[typeof(T)] = factory;
		}

		/// <summary>
		/// Returns null when the config type has no post-animation factory, so callers must handle
		/// that.
		/// </summary>
		public virtual GameEventRecordProcessorFactory GetPostAnimationFactory(GameEventConfig config)
		{
			return GetFactory (config, PostAnimationFactoryMap);
		}

		/// <summary>
		/// Same lookup against the pre-animation table; after MapFactories, only
		/// DrawCardCalloutConfig returns a factory there.
		/// </summary>
		public virtual GameEventRecordProcessorFactory GetPreAnimationFactory(GameEventConfig config)
		{
			return GetFactory (config, PreAnimationFactoryMap);
		}

		GameEventRecordProcessorFactory GetFactory(GameEventConfig config, FactoryMap factoryMap)
		{
			// Uses GetType, not type tests: a MessageEventConfig finds its factory, but a class
			// derived from it does not and gets null.
			if (factoryMap.ContainsKey(config.GetType()))
			{
				return factoryMap [config.GetType ()];
			}
			return null;
		}

		/// <summary>
		/// Named alias for the dictionary, so both tables share one declared type.
		/// </summary>
		class FactoryMap : Dictionary<Type, GameEventRecordProcessorFactory> {}
	}
}
