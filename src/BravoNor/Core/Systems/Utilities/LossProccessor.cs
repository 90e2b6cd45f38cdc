/*
 * Finds and handles a losing player. FindLosingPlayer runs the given query, sorts the matches with
 * the given comparer and returns the first match, or null when there is none. ProcessPotentialLoss
 * ignores null. Otherwise it adds a LoseEffect to the current group and a LoseRecord to History,
 * both carrying the player's id.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems.Utilities
{
	public class LossProccessor
	{
		[Inject]
		public EntityFinder Finder { private get; set; }

		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EffectCollection Effects { private get; set; }

		[Inject]
		public History History { private get; set; }

		public Entity FindLosingPlayer (EntityQuery losingPlayerQuery, IComparer comparer)
		{
			List<Entity> losingPlayers = Finder.FindEntities(losingPlayerQuery);
			if(losingPlayers.Count == 0)
			{
				return null;
			}

			// The list from the finder is sorted, and the first entry after sorting is the one
			// returned.
			ListSorter.Sort(losingPlayers, comparer);
			return losingPlayers[0];
		}

		public void ProcessPotentialLoss (Entity losingPlayer)
		{
			if (losingPlayer == null)
			{
				return;
			}
			LoseEffect loseEffect = Instances.Acquire<LoseEffect>();
			loseEffect.PlayerId = losingPlayer.Id;
			Effects.AddToCurrentGroup(loseEffect);

			LoseRecord loseRecord = History.AddRecord<LoseRecord>();
			loseRecord.PlayerId = losingPlayer.Id;
		}
	}
}
