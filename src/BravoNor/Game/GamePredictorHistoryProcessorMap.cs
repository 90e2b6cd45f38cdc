/*
 * Picks the PredictiveHistoryProcessor for each history record by its exact runtime type. The map
 * is built on the first GetProcessor call and reused afterwards. Plain handler methods are wrapped
 * in PredictiveHistoryProcessor<T>. The blocking records and the combat phase start use predictor
 * objects built around the shared history model. A record type with no entry gets the null
 * processor instead.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Records;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    public class GamePredictorHistoryProcessorMap
    {
        /// <summary>
        /// Built on demand rather than in the constructor, because CreateMap reads injected
        /// properties that are set only after construction.
        /// </summary>
        private ProcessorMap Processors;

        /// <summary>
        /// Returned for any record type without an entry, so GetProcessor never hands callers null.
        /// </summary>
        private readonly PredictiveHistoryProcessor NullProcessor = new NullPredictiveHistoryProcessor();
        
        [Inject] public GamePredictionHistoryModel HistoryModel { private get; set; }
        [Inject] public PlayCardRecordProcessor PlayCardProcessor { private get; set; }
        [Inject] public PlayOneTimeEffectRecordProcessor PlayOneTimeEffectRecordProcessor { private get; set; }
        [Inject] public SunBrainRecordProcessor SunCostProcessor { private get; set; }
        [Inject] public PlaySuperblockRecordProcessor PlaySuperblockRecordProcessor { private get; set; }
        [Inject] public KeepSuperblockRecordProcessor KeepSuperblockRecordProcessor { private get; set; }
        
        [Inject] public PhaseStartRecordProcessor PhaseStartRecordProcessor { private get; set; }
        [Inject] public CombatPhaseStartRecordProcessor CombatPhaseStartRecordProcessor { private get; set; }
        [Inject] public TurnTimerEndRecordProcessor TurnTimerEndRecordProcessor { private get; set; }

        private ProcessorMap CreateMap()
        {
            var map = new ProcessorMap();

            // Keys are exact types: the lookup uses record.GetType(), so a subclass of one of
            // these record types would not match its base type's entry.
            map.AddPredictor<PlayCardToLanesRecord>(PlayCardProcessor.ProcessRecord);
            map.AddPredictor<PlayOneTimeEffectRecord>(PlayOneTimeEffectRecordProcessor.ProcessRecord);
            map.AddPredictor<SunCostDeductedRecord>(SunCostProcessor.ProcessDeductedRecord);
            map.AddPredictor<PlaySuperblockRecord>(PlaySuperblockRecordProcessor.ProcessRecord);
            map.AddPredictor<KeepSuperblockRecord>(KeepSuperblockRecordProcessor.ProcessRecord);

            // TriggeredAbilityStartRecord, StartInterruptTimerRecord and EndMulliganTimerRecord
            // each get their own BlockingPredictor instance, and all three share the same history
            // model.
            map.AddPredictor<TriggeredAbilityStartRecord>(new BlockingPredictor(HistoryModel));
            
            map.AddPredictor<ChooseTargetPhaseStartRecord>(PhaseStartRecordProcessor.ProcessChooseTargetPhaseStartRecord);
            map.AddPredictor<ChooseTargetPhaseEndRecord>(PhaseStartRecordProcessor.ProcessChooseTargetPhaseEndRecord);
            map.AddPredictor<PlantMainPhaseStartRecord>(PhaseStartRecordProcessor.ProcessPlantMainPhaseStartRecord);
            map.AddPredictor<ZombieMainPhaseStartRecord>(PhaseStartRecordProcessor.ProcessZombieMainPhaseStartRecord);
            map.AddPredictor<ZombieSurprisePhaseStartRecord>(PhaseStartRecordProcessor.ProcessZombieSurprisePhaseStartRecord);
            map.AddPredictor<PhaseResumeRecord>(PhaseStartRecordProcessor.ProcessPhaseResumeRecord);

            // Unlike the other phase records, combat phase start goes through a predictor object
            // that holds both the history model and the combat processor, rather than a bare
            // handler method.
            map.AddPredictor<CombatPhaseStartRecord>(new CombatPhaseStartPredictor(HistoryModel, CombatPhaseStartRecordProcessor));
            // Both timer-end record types use the same handler method.
            map.AddPredictor<EndTurnTimerRecord>(TurnTimerEndRecordProcessor.ProcessRecord);
            map.AddPredictor<EndInterruptTimerRecord>(TurnTimerEndRecordProcessor.ProcessRecord);
            map.AddPredictor<StartInterruptTimerRecord>(new BlockingPredictor(HistoryModel));
            map.AddPredictor<EndMulliganTimerRecord>(new BlockingPredictor(HistoryModel));

            return map;
        }

        private ProcessorMap GetMap()
        {
            // The first call builds the map, and later calls reuse it. Any processor property
            // reassigned after that first call is therefore not picked up.
            if (Processors == null)
            {
                Processors = CreateMap();
            }

            return Processors;
        }

        public PredictiveHistoryProcessor GetProcessor(Record record)
        {
            ProcessorMap map = GetMap();
            PredictiveHistoryProcessor processor = map.GetProcessor(record.GetType());
            return processor ?? NullProcessor;
        }

        /// <summary>
        /// Maps record type to processor. Registration assigns through the indexer, so registering
        /// the same type twice keeps only the later processor.
        /// </summary>
        private class ProcessorMap : Dictionary<Type, PredictiveHistoryProcessor>
        {
            public void AddPredictor<T>(Action<T> handler) where T : Record
            {
                this[typeof(T)] = new PredictiveHistoryProcessor<T>(handler);
            }

            /// <summary>
            /// Unlike the overload above, this one puts no constraint on T, so any type can be used
            /// as a key.
            /// </summary>
            public void AddPredictor<T>(PredictiveHistoryProcessor predictor)
            {
                this[typeof(T)] = predictor;
            }

            public PredictiveHistoryProcessor GetProcessor(Type recordType)
            {
                PredictiveHistoryProcessor processor;
                // TryGetValue leaves processor null for a missing key, and GetProcessor above
                // replaces that null with NullProcessor.
                TryGetValue(recordType, out processor);

                return processor;
            }
        }      
    }
}
