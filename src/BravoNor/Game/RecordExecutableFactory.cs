/*
 * Maps each concrete record type to the handler that applies it in the game. Populate runs after
 * injection and registers one RecordExecutable per record type in a dictionary keyed by type. The
 * registered handlers are method groups on the injected processors and one signal.
 * CreateExecutable then looks up the handler by the record's exact runtime type. The same
 * Executable instance is returned for every record of that type, and any unregistered type gets a
 * new MissingExecutable carrying the logger.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Records;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class RecordExecutableFactory : ExecutableFactory
	{
		/// <summary>
		/// Every injected property below must be set before Populate runs. Populate binds each
		/// handler to the processor instance held at that moment, so a later reassignment of a
		/// property does not change the registered handler.
		/// </summary>
		[Inject]
		public DiscardFromDeckSignal OnDiscardFromDeckDeckSignal { private get; set; }
		
		[Inject]
		public PhaseStartRecordProcessor PhaseStartRecordProcessor { private get; set; }
	
		[Inject]
		public SuperBlockPhaseStartRecordProcessor SuperBlockPhaseStartRecordProcessor { private get; set; }
	
		[Inject]
		public CombatPhaseStartRecordProcessor CombatPhaseStartRecordProcessor { private get; set; }

		[Inject]
		public PlayCardRecordProcessor PlayCardProcessor { private get; set; }

		[Inject]
		public ChargeBlockMeterRecordProcessor ChargeBlockMeterRecordProcessor { private get; set; }

		[Inject]
		public DamageRecordProcessor DamageProcessor { private get; set; }

		[Inject]
		public BlockRecordProcessor BlockProcessor { private get; set; }

		[Inject]
		public PlaySuperblockRecordProcessor PlaySuperblockRecordProcessor { private get; set; }

		[Inject]
		public KeepSuperblockRecordProcessor KeepSuperblockRecordProcessor { private get; set; }

		[Inject]
		public CardMoveRecordProcessor CardMoveProcessor { private get; set; }

		[Inject]
		public PlayOneTimeEffectRecordProcessor PlayOneTimeEffectProcessor { private get; set; }

		[Inject]
		public BuffRecordProcessor BuffRecordProcessor { private get; set; }

		[Inject]
		public DrawCardRecordProcessor DrawCardRecordProcessor { private get; set; }

		[Inject]
		public DrawSuperpowerRecordProcessor DrawSuperpowerRecordProcessor { private get; set; }
	
		[Inject]
		public DiscardFromPlayRecordProcessor DiscardFromPlayRecordProcessor { private get; set; }

		[Inject]
		public GameOverRecordProcessor GameOverRecordProcessor { private get; set; }
	
		[Inject]
		public LaneCombatStartRecordProcessor LaneCombatStartRecordProcessor { private get; set; }
	
		[Inject]
		public LaneCombatEndRecordProcessor LaneCombatEndRecordProcessor { private get; set; }
	
		[Inject]
		public TriggeredAbilityStartRecordProcessor TriggeredAbilityStartRecordProcessor { private get; set; }
	
		[Inject]
		public RedirectAbilityStartRecordProcessor RedirectAbilityStartRecordProcessor { private get; set; }
	
		[Inject]
		public CreateLaneRecordProcessor CreateLaneRecordProcessor { private get; set; }
	
		[Inject]
		public StartGameRecordProcessor StartGameRecordProcessor { private get; set; }

		[Inject]
		public GainSunRecordProcessor GainSunRecordProcessor { private get; set; }

		[Inject]
		public HealRecordProcessor HealRecordProcessor { private get; set; }
	
		[Inject]
		public RevealRecordProcessor RevealRecordProcessor { private get; set; }

		[Inject]
		public ReturnToHandFromPlayRecordProcessor ReturnToHandFromPlayRecordProcessor { private get; set; }
	
		[Inject]
		public CardResetRecordProcessor CardResetRecordProcessor { private get; set; }
	
		[Inject]
		public TurnStartRecordProcessor TurnStartRecordProcessor { private get; set; }
	
		[Inject]
		public MulliganCardRecordProcessor MulliganCardRecordProcessor { private get; set; }
	
		[Inject]
		public EndMulliganRecordProcessor EndMulliganRecordProcessor { private get; set; }
	
		[Inject]
		public AbilityGrantedRecordProcessor AbilityGrantedRecordProcessor { private get; set; }
	
		[Inject]
		public AbilityRemovedRecordProcessor AbilityRemovedRecordProcessor { private get; set; }
	
		[Inject]
		public SunBrainRecordProcessor SunBrainRecordProcessor { private get; set; }
		
		[Inject]
		public UnslowedRecordProcessor UnslowedRecordProcessor { private get; set; }
		
		[Inject]
		public ModifySunCostRecordProcessor ModifySunCostRecordProcessor { private get; set; }
	
		[Inject]
		public MinHealthBlockRecordProcessor MinHealthBlockRecordProcessor { private get; set; }
		
		[Inject]
		public ConcedeRecordProcessor ConcedeRecordProcessor { private get; set; }
	
		[Inject]
		public MainPhaseTurnTimerStartRecordProcessor MainPhaseTurnTimerStartRecordProcessor { private get; set; }
	
		[Inject]
		public TurnTimerEndRecordProcessor TurnTimerEndRecordProcessor { private get; set; }
	
		[Inject]
		public MulliganTimerStartRecordProcessor MulliganTimerStartRecordProcessor { private get; set; }
	
		[Inject]
		public InterruptTimerStartRecordProcessor InterruptTimerStartRecordProcessor { private get; set; }
	
		[Inject]
		public PlayerPhaseEndRecordProcessor PlayerPhaseEndRecordProcessor { private get; set; }

		[Inject]
		public RevealPhaseEndRecordProcessor RevealPhaseEndRecordProcessor { private get; set; }

		[Inject]
		public PlayEnvironmentRecordProcessor PlayEnvironmentRecordProcessor { private get; set; }

		[Inject]
		public ExtraAttackRecordProcessor ExtraAttackRecordProcessor { private get; set; }

		[Inject]
		public FrenzyAttackRecordProcessor FrenzyAttackRecordProcessor { private get; set; }

		[Inject]
		public ExtraAttackCancelledRecordProcessor ExtraAttackCancelledRecordProcessor { private get; set; }

		[Inject]
		public SetStatRecordProcessor SetStatRecordProcessor { private get; set; }

		/// <summary>
		/// This map is filled once by Populate and only read after that. The key is the exact
		/// record Type, so a subclass of a registered record does not share its entry.
		/// </summary>
		private readonly Dictionary<Type, Executable> ExecutableMap = new Dictionary<Type, Executable>();

		/// <summary>
		/// This logger is only used by the fallback executable that CreateExecutable builds for
		/// unregistered record types.
		/// </summary>
		[Inject]
		public ChannelLogger Logger { private get; set; }
	
		/// <summary>
		/// PostConstruct makes the injector call this method after all Inject properties are set.
		/// The handlers below depend on those properties being non-null. Calling Populate a second
		/// time would throw, because Dictionary.Add rejects keys that are already present.
		/// </summary>
		[PostConstruct]
		public void Populate()
		{
			// Discard-from-deck records are not given to a processor. They are passed straight to
			// the signal's Dispatch, so any listeners on that signal react to them.
			AddTypeToExecutable<DiscardFromDeckRecord>(OnDiscardFromDeckDeckSignal.Dispatch);
			// A single SunBrain processor handles two record types, each through its own method.
			AddTypeToExecutable<SunCountIncrementedRecord>(SunBrainRecordProcessor.ProcessIncrementRecord);
			AddTypeToExecutable<SunCostDeductedRecord>(SunBrainRecordProcessor.ProcessDeductedRecord);
			AddTypeToExecutable<DrawHandPhaseStartRecord>(PhaseStartRecordProcessor.ProcessDrawHandPhaseStartRecord);
			AddTypeToExecutable<DrawHandPhaseEndRecord>(PhaseStartRecordProcessor.ProcessDrawHandPhaseEndRecord);
			AddTypeToExecutable<MulliganPhaseStartRecord>(PhaseStartRecordProcessor.ProcessMulliganPhaseStartRecord);
			// EndMulliganRecordProcessor.ProcessRecord is registered for both
			// MulliganPhaseEndRecord and EndMulliganRecord (further down). Changes to that method
			// affect both kinds of record.
			AddTypeToExecutable<MulliganPhaseEndRecord>(EndMulliganRecordProcessor.ProcessRecord);
			AddTypeToExecutable<ZombieMainPhaseStartRecord>(PhaseStartRecordProcessor.ProcessZombieMainPhaseStartRecord);
			AddTypeToExecutable<PlantMainPhaseStartRecord>(PhaseStartRecordProcessor.ProcessPlantMainPhaseStartRecord);
			AddTypeToExecutable<ZombieSurprisePhaseStartRecord>(PhaseStartRecordProcessor.ProcessZombieSurprisePhaseStartRecord);
			AddTypeToExecutable<PhaseResumeRecord>(PhaseStartRecordProcessor.ProcessPhaseResumeRecord);
			AddTypeToExecutable<CombatPhaseStartRecord>(CombatPhaseStartRecordProcessor.ProcessCombatPhaseStartRecord);
			AddTypeToExecutable<PlaySuperblockPhaseStartRecord>(SuperBlockPhaseStartRecordProcessor.ProcessPlaySuperblockPhaseStartRecord);
			AddTypeToExecutable<ChooseTargetPhaseStartRecord>(PhaseStartRecordProcessor.ProcessChooseTargetPhaseStartRecord);
			AddTypeToExecutable<ChooseTargetPhaseEndRecord>(PhaseStartRecordProcessor.ProcessChooseTargetPhaseEndRecord);
			AddTypeToExecutable<LaneCombatStartRecord>(LaneCombatStartRecordProcessor.ProcessRecord);
			AddTypeToExecutable<LaneCombatEndRecord>(LaneCombatEndRecordProcessor.ProcessRecord);
			AddTypeToExecutable<StartTurnTimerRecord>(MainPhaseTurnTimerStartRecordProcessor.ProcessRecord);
			// One TurnTimerEndRecordProcessor.ProcessRecord handles the end of the turn, mulligan
			// and interrupt timers (this line and the two below). Each start timer has its own
			// processor.
			AddTypeToExecutable<EndTurnTimerRecord>(TurnTimerEndRecordProcessor.ProcessRecord);
			AddTypeToExecutable<StartMulliganTimerRecord>(MulliganTimerStartRecordProcessor.ProcessRecord);
			AddTypeToExecutable<EndMulliganTimerRecord>(TurnTimerEndRecordProcessor.ProcessRecord);
			AddTypeToExecutable<StartInterruptTimerRecord>(InterruptTimerStartRecordProcessor.ProcessRecord);
			AddTypeToExecutable<EndInterruptTimerRecord>(TurnTimerEndRecordProcessor.ProcessRecord);		
			AddTypeToExecutable<PlayerPhaseEndRecord>(PlayerPhaseEndRecordProcessor.ProcessRecord);
			AddTypeToExecutable<RevealPhaseEndRecord>(RevealPhaseEndRecordProcessor.ProcessRecord);
			AddTypeToExecutable<DamageRecord>(DamageProcessor.ProcessRecord);
			AddTypeToExecutable<BlockRecord>(BlockProcessor.ProcessRecord);
			AddTypeToExecutable<ChargeBlockMeterRecord>(ChargeBlockMeterRecordProcessor.ProcessRecord);
			AddTypeToExecutable<PlaySuperblockRecord>(PlaySuperblockRecordProcessor.ProcessRecord);
			AddTypeToExecutable<KeepSuperblockRecord>(KeepSuperblockRecordProcessor.ProcessRecord);
			AddTypeToExecutable<CardMoveRecord>(CardMoveProcessor.ProcessRecord);
			AddTypeToExecutable<PlayCardToLanesRecord>(PlayCardProcessor.ProcessRecord );
			AddTypeToExecutable<PlayOneTimeEffectRecord>(PlayOneTimeEffectProcessor.ProcessRecord);
			AddTypeToExecutable<LoseRecord>(GameOverRecordProcessor.ProcessRecord);
			AddTypeToExecutable<TriggeredAbilityStartRecord>(TriggeredAbilityStartRecordProcessor.ProcessRecord);
			AddTypeToExecutable<RedirectAbilityStartRecord>(RedirectAbilityStartRecordProcessor.ProcessRecord);
			AddTypeToExecutable<ConcedeRecord>(ConcedeRecordProcessor.ProcessRecord);
			AddTypeToExecutable<PlayEnvironmentRecord>(PlayEnvironmentRecordProcessor.ProcessRecord);
			AddTypeToExecutable<ExtraAttackRecord>(ExtraAttackRecordProcessor.ProcessRecord);
			AddTypeToExecutable<FrenzyAttackRecord>(FrenzyAttackRecordProcessor.ProcessRecord);
			// Buff records and both attack and health buff expiration records go to the same
			// BuffRecordProcessor.ProcessRecord, so that method must accept all three record
			// types.
			AddTypeToExecutable<BuffRecord>(BuffRecordProcessor.ProcessRecord);
			AddTypeToExecutable<AttackBuffExpirationRecord>(BuffRecordProcessor.ProcessRecord);
			AddTypeToExecutable<HealthBuffExpirationRecord>(BuffRecordProcessor.ProcessRecord);
			// Drawing a whole hand and drawing a single card use two different methods on the same
			// processor.
			AddTypeToExecutable<DrawPlayerHandRecord>(DrawCardRecordProcessor.ProcessDrawHandRecord);
			AddTypeToExecutable<DrawCardRecord>(DrawCardRecordProcessor.ProcessDrawCardRecord);
			AddTypeToExecutable<DrawCardFromSuperpowerPoolRecord>(DrawSuperpowerRecordProcessor.ProcessRecord);
			AddTypeToExecutable<MulliganCardRecord>(MulliganCardRecordProcessor.ProcessRecord);
			AddTypeToExecutable<EndMulliganRecord>(EndMulliganRecordProcessor.ProcessRecord);
			AddTypeToExecutable<DiscardFromPlayRecord>(DiscardFromPlayRecordProcessor.ProcessRecord);
			AddTypeToExecutable<CreateLaneRecord>(CreateLaneRecordProcessor.ProcessRecord);
			AddTypeToExecutable<StartGameRecord>(StartGameRecordProcessor.ProcessRecord);
			AddTypeToExecutable<GainSunRecord>(GainSunRecordProcessor.ProcessRecord);
			AddTypeToExecutable<HealRecord>(HealRecordProcessor.ProcessRecord);
			AddTypeToExecutable<RevealRecord>(RevealRecordProcessor.ProcessRecord);
			AddTypeToExecutable<ReturnToHandFromPlayRecord>(ReturnToHandFromPlayRecordProcessor.ProcessRecord);
			AddTypeToExecutable<CardResetRecord>(CardResetRecordProcessor.ProcessCardResetRecord);
			AddTypeToExecutable<AbilityGrantedRecord>(AbilityGrantedRecordProcessor.ProcessRecord);
			AddTypeToExecutable<AbilityRemovedRecord>(AbilityRemovedRecordProcessor.ProcessRecord);
			AddTypeToExecutable<TurnStartRecord>(TurnStartRecordProcessor.ProcessRecord);
			AddTypeToExecutable<UnslowRecord>(UnslowedRecordProcessor.ProcessRecord);
			AddTypeToExecutable<ModifySunCostRecord>(ModifySunCostRecordProcessor.ProcessRecord);
			AddTypeToExecutable<MinHealthBlockRecord>(MinHealthBlockRecordProcessor.ProcessRecord);
			AddTypeToExecutable<ExtraAttackCancelledRecord>(ExtraAttackCancelledRecordProcessor.ProcessRecord);
			AddTypeToExecutable<SetStatRecord>(SetStatRecordProcessor.ProcessRecord);
		}
	
		/// <summary>
		/// The method group passed in converts to Action&lt;T&gt;, and T fixes both the dictionary
		/// key and the cast that RecordExecutable performs. For example,
		/// AddTypeToExecutable&lt;HealRecord&gt;(HealRecordProcessor.ProcessRecord) stores
		/// typeof(HealRecord) mapped to an executable that casts to HealRecord. If the same T is
		/// registered twice, Add throws an ArgumentException.
		/// </summary>
		private void AddTypeToExecutable<T>(Action<T> action) where T : Record
		{
			ExecutableMap.Add(typeof(T), new RecordExecutable<T>(action));
		}
	
		/// <summary>
		/// A null record throws a NullReferenceException at GetType. Otherwise the lookup uses only
		/// the exact runtime type of the record.
		/// </summary>
		public Executable CreateExecutable(Record record)
		{
			// ContainsKey followed by the indexer performs two lookups. Either way, the result is
			// the shared executable that was registered for this type.
			if (ExecutableMap.ContainsKey(record.GetType()))
			{
				return ExecutableMap[record.GetType()];
			}
			else
			{
				// A new MissingExecutable is built on every miss instead of being cached, so each
				// record of an unregistered type gets its own instance.
				return new MissingExecutable(Logger);
			}
		}
	}
}
