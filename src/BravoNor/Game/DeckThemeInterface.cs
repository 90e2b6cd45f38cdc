/*
 * Read-only deck theme. It has a name and hero ids, target counts per cost plus fighter and effect
 * targets, and a type weight. It holds affinities by cost, rarity, subtype, tag and card name, and
 * a random weight maximum.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
	public interface DeckThemeInterface
	{
		string Name { get; }

		ICollection<string> GetHeroIds();

		int[] GetCostTargetCounts();

		int GetFighterTargetCount();

		int GetEffectTargetCount();

		float GetTypeWeight();

		float[] GetCostAffinities();

		float[] GetRarityAffinities();

		IList<DeckTheme.AffinityKeyValue> GetSubtypeAffinities();

		IList<DeckTheme.AffinityKeyValue> GetTagAffinities();

		IList<DeckTheme.CardAffinityKeyValue> GetCardNameAffinities();

		float GetRandomWeightMax();
	}
}
