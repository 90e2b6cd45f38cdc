/*
 * Layout values for a hand view: a base position, a screen-edge offset and threshold, and a
 * selected-card offset. Scale, spacing and card or row height are given separately for single-row,
 * multi-row and small multi-row layouts. GetMaxCardsInSingleRow and GetMaxCardsBeforeSmallerScale
 * return integer card-count limits, and the multi-row layout also has a Y offset.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public interface HandViewPositioningInfoProvider
	{
		Vector3 GetPosition();

		float GetScreenEdgeOffsetX();

		float GetScreenEdgeThreshold();

		Vector3 GetSingleRowScale();

		float GetCardMidpointOffset();

		int GetMaxCardsInSingleRow();

		int GetMaxCardsBeforeSmallerScale();

		Vector3 GetSmallMultiRowScale();

		float GetSmallRowHeight();

		Vector3 GetSmallMultiRowDistanceBetweenCards();

		Vector3 GetSingleRowDistanceBetweenCards();

		Vector3 GetSelectedCardOffset();

		Vector3 GetMultiRowScale();

		float GetRowHeight();

		Vector3 GetMultiRowDistanceBetweenCards();

		float GetMultiRowYOffset();

		float GetMultiRowCardHeight();

		float GetSingleRowCardHeight();
	}
}
