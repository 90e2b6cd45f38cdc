/*
 * Lane view contract covering lane id, terrain from a lane entity, combat order and cards.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public interface LaneView
	{
		void SetLaneId(int laneId);

		void SetTerrainType(Entity lane);

		int GetCombatOrderIndex();

		List<CardView> GetCardsInLane();
	}
}
