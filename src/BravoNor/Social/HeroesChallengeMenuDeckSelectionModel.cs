/*
 * Shared challenge-menu state: the chosen faction plus one deck id per faction. The initialize
 * command fills it, the mediator edits it and the commit command reads it.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Social
{
	public class HeroesChallengeMenuDeckSelectionModel
	{
		public FactionType SelectedFaction;
		public Dictionary<FactionType, string> SelectedDeckIds = new Dictionary<FactionType, string>();
		public HeroesChallengeMenuDeckSelectionModel()
		{
		}

		public override string ToString()
		{
			// A faction with no entry yet prints as an empty string instead of throwing
			// KeyNotFoundException.
			return string.Format("HeroesChallengeMenuDeckSelectionModel (SelectedFaction: {0}, SelectedDeckIds[Plants]: {1}, SelectedDeckIds[Zombies]: {2})", SelectedFaction, SelectedDeckIds.ContainsKey(FactionType.Plants) ? SelectedDeckIds[FactionType.Plants] : string.Empty, SelectedDeckIds.ContainsKey(FactionType.Zombies) ? SelectedDeckIds[FactionType.Zombies] : string.Empty);
		}
	}
}
