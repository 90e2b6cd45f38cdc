/*
 * Builds a scripted-turn event config from editor-set values. ToGameEventConfig copies the turn
 * number and the two flags, then adds one play config per entry in Plays, in list order, each
 * carrying the entry's card CardGuid and lane index.
 */
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Core.Data;
using BravoNor.Game;

namespace Assets.Scripts.Game
{
	[AddComponentMenu("Game Event - Scripted Play")]
	public class ScriptedPlayEventsComponent : GameEventDataComponent
	{
		public int TurnNumber;
		public bool PlayDuringSurprise;
		public bool ContinuePlaying;
		public List<ScriptedPlayEvent> Plays = new List<ScriptedPlayEvent>();

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
			var triggerConfig = new ScriptedTurnEventConfig()
            {
                ContinuePlaying = ContinuePlaying,
                PlayDuringSurprise = PlayDuringSurprise,
                TurnNumber = TurnNumber
            };

			// Each entry needs a Card assigned because its CardGuid is read. An empty Plays list
			// yields a config with no plays.
			foreach (var play in Plays)
			{
				triggerConfig.Plays.Add(new ScriptedPlayEventConfig()
                {
					CardGuid = play.Card.CardGuid,
					LaneIndex = play.LaneIndex,
				});
			}

            return triggerConfig;
        }

        public override void GenerateLocalizedStrings(BravoNor.Utilities.LocalizedStringWriter writer, string nodeId)
        {

        }
    }

	[System.Serializable]
	public class ScriptedPlayEvent
	{
		public CardEntry Card;
        public int LaneIndex;
	}
}
