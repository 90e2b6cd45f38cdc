/*
 * Editor-tunable pacing times and auto-phase flags, exposed through the GamePaceConfig interface
 * as properties over the serialized fields. Deserialize fills a map from record type to a delay
 * function. The lambdas read the fields only when called, so later edits to the fields change the
 * delays they return.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class ScriptableObjectGamePaceConfig : ScriptableObject, GamePaceConfig
    {
        public bool AutoSkipSurprisePhase;
        public bool AutoEndSuperBlockPhase;

        public float AiThinking = 2.5f;
        public float AiPlayCard = .4f;
        public float EndGame = 1.0f;
        public float StartGameToDrawCard = 2.5f;
        public float CombatPhaseStart = 1.0f;
        public float CombatPhaseEnd = 1.5f;
        public float CombatLaneSwitch = .1f;
        public float CombatAttack = .5f;
        public float CombatBlock = 1.0f;
        public float PhaseTextDelay = 1f;
        public float AttackSpeedBonusPercent = .2f;
        public float DelayBetweenRevealedCards = .5f;
        public float DelayBetweenHeroIntros = .5f;
        public float GravestoneTooltipTime = 2f;
        public float FighterTooltipTime = 2f;
        public float BuffDelay = 0.2f;
        public float TimeToShowConcedeMessage = 2f;

        /// <summary>
        /// Empty until Deserialize runs. Assigning RecordDelayMap replaces the whole map, which
        /// drops entries Deserialize added.
        /// </summary>
        public Dictionary<Type, Func<float>> RecordDelay = new Dictionary<Type, Func<float>>();

        #region GamePaceConfig implementation

        public float AiThinkingDelay { get { return AiThinking; } set { AiThinking = value; } }
        public float AiPlayCardDelay { get { return AiPlayCard; } set { AiPlayCard = value; } }
        public float EndGameDelay { get { return EndGame; } set { EndGame = value; } }
        public float MinimumTimeToShowPhaseText { get { return PhaseTextDelay; } set { PhaseTextDelay = value; } }
        public float AttackSpeedBonus { get { return AttackSpeedBonusPercent; } set { AttackSpeedBonusPercent = value; } }
        /// <summary>
        /// RevealDelay, HeroIntroDelay, ConcedeMessageTime and both auto flags have no setter in
        /// the interface; change them through the public fields.
        /// </summary>
        public float RevealDelay { get { return DelayBetweenRevealedCards; } }
        public float HeroIntroDelay { get { return DelayBetweenHeroIntros; } }
        public float RevealTooltipTime { get { return GravestoneTooltipTime; } set { GravestoneTooltipTime = value; } }
        public float PlayFighterTooltipTime { get { return FighterTooltipTime; } set { FighterTooltipTime = value; } }
        public float BuffDelayTime { get { return BuffDelay; } set { BuffDelay = value; } }
        public float ConcedeMessageTime {  get { return TimeToShowConcedeMessage; } }
        public bool ShouldAutoSkipSurprisePhase { get { return AutoSkipSurprisePhase; } }

        public bool ShouldAutoEndSuperBlockPhase { get { return AutoEndSuperBlockPhase; } }

        public Dictionary<Type, Func<float>> RecordDelayMap { get { return RecordDelay; } set { RecordDelay = value; } }

        #endregion

        /// <summary>
        /// Must run before the delay map is read. Running it again overwrites the same six keys
        /// with equivalent lambdas.
        /// </summary>
        public void Deserialize()
        {
            // With the defaults, a StartGameRecord maps to 2.5 seconds. Setting
            // StartGameToDrawCard to 3 afterwards makes this same entry return 3.
            RecordDelay[typeof(StartGameRecord)] = () => StartGameToDrawCard;

            RecordDelay[typeof(CombatPhaseStartRecord)] = () => CombatPhaseStart;
            RecordDelay[typeof(CombatPhaseEndRecord)] = () => CombatPhaseEnd;

            RecordDelay[typeof(LaneCombatStartRecord)] = () => CombatLaneSwitch;
            RecordDelay[typeof(DamageRecord)] = () => CombatAttack;
            RecordDelay[typeof(BlockRecord)] = () => CombatBlock;
        }
    }
}
