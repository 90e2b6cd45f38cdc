/*
 * Turns a GameEventTriggerConfig into a trigger object. The switch on config.Type picks the
 * trigger class, and the injection binder supplies the instance. For kinds that take parameters, a
 * helper then copies the needed config fields onto the trigger. The FirstBlock,
 * BeforeCombatWithBlock, PlayedAllCards and AllInstancesOfPlayCard triggers read nothing from the
 * config.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
	public class GameEventTriggerFactory
	{
		public GameEventTriggerFactory ()
		{
		}

		/// <summary>
		/// Every branch of CreateTrigger goes through Binder, so injection must have set it before
		/// any trigger is created.
		/// </summary>
		[Inject]
		public IInjectionBinder Binder { private get; set; }

		/// <summary>
		/// CardPlayed and unlisted types, including any new enum value, fall to a CardPlayedTrigger
		/// that uses config.CardId.
		/// </summary>
		public virtual GameEventTrigger CreateTrigger(GameEventTriggerConfig config)
		{
			switch (config.Type)
			{
				case GameEventTriggerType.FirstBlock:
					return Binder.GetInstance<FirstBlockTrigger> ();
				case GameEventTriggerType.BeforeCombatWithBlock:
					return Binder.GetInstance <BeforeCombatWithBlockTrigger> ();
				case GameEventTriggerType.Turn:
					return CreateGameEventForTurnTrigger (config);
				case GameEventTriggerType.PlayedAllCards:
					return Binder.GetInstance<PlayedAllCardsTrigger> ();
				case GameEventTriggerType.Record:
					return CreateGameEventForRecordTrigger (config);
				case GameEventTriggerType.DrawCard:
					return CreateDrawCardTrigger(config);
				case GameEventTriggerType.AllInstancesOfPlayCard:
					return Binder.GetInstance <AllInstancesOfPlayCardTrigger> ();
				default:
					return CreateGameEventForCardTrigger (config);
			}
		}

		GameEventTrigger CreateGameEventForCardTrigger(GameEventTriggerConfig config)
		{
			CardPlayedTrigger trigger = Binder.GetInstance<CardPlayedTrigger> ();
			// Only CardId is copied; the config's TurnNumber and RecordType have no effect on this
			// trigger.
			trigger.CardId = config.CardId;
			return trigger;
		}

		GameEventTrigger CreateGameEventForTurnTrigger (GameEventTriggerConfig config)
		{
			TurnEventTrigger trigger = Binder.GetInstance<TurnEventTrigger> ();
			// Both RecordType and TurnNumber are copied here, while CardId is left unused.
			trigger.RecordType = config.RecordType;
			trigger.TurnNumber = config.TurnNumber;
			return trigger;
		}
			
		GameEventTrigger CreateGameEventForRecordTrigger(GameEventTriggerConfig config)
		{
			AllInstancesOfRecordTrigger trigger = Binder.GetInstance<AllInstancesOfRecordTrigger> ();
			// Only RecordType is copied, so the config's turn and card fields are ignored.
			trigger.RecordType = config.RecordType;
			return trigger;
		}

		GameEventTrigger CreateDrawCardTrigger(GameEventTriggerConfig config)
		{
			// CardId from the config holds the card guid the drawn entity must match.
			DrawSpecificCardTrigger trigger = Binder.GetInstance<DrawSpecificCardTrigger> ();
			// DrawSpecificCardTrigger compares this value with CurrentTurnInHistory, so drawing
			// the same card on any other turn never fires it.
			trigger.TurnNumber = config.TurnNumber;
			trigger.CardGuid = config.CardId;
			return trigger;
		}
	}
}
