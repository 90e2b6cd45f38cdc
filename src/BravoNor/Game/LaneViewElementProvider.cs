/*
 * Supplies the front and back lane highlights, their midpoint, and the cards and target transforms
 * for each player by order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
	public interface LaneViewElementProvider
	{
		LaneHighlight GetFrontHighlight();

		LaneHighlight GetBackHighlight();

		Vector3 GetHighlightMidpoint();

		IEnumerable<CardView> GetCardsInLane(int localPlayerId);

		Transform GetTargetTransform(int localPlayerId, int orderInLane);
	}
}
