/*
 * Mulligan screen contract. It is started with an instantiator and filled through indexed AddCard
 * and through ReplaceCard. It can end visually, end normally through a lifecycle manager, or end
 * prematurely with a card deleter as well. It exposes its active state, cards, card positions and
 * the drop and draw animation properties.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
	public interface MulliganView : ViewObject
	{
		void StartMulligan(ResourceInstantiator instantiator);

		void VisualEndMulligan();

		void EndMulligan(ObjectLifecycleManager killer);

		void EndMulliganPrematurely(ObjectLifecycleManager killer, CardViewDeleter cardDeleter);

		void AddCard(CardView cardView, int index, ResourceInstantiator instantiator);

		void ReplaceCard(CardView oldCard, CardView newCard);

		bool GetIsActive();

		List<CardView> GetCards();

		List<Vector3> GetCardPositions();

		MulliganDropAnimationProperties GetDropAnimProperties();

		LocalDrawCardForMulliganAnimationProperties GetDrawCardAnimProperties();
	}
}
