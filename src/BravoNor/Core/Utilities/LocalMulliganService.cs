/*
 * Checks a mulligan play step by step and, once it passes, puts a mulligan effect for the chosen
 * card at the head of the effect queue. The shared base flow then runs that queue.
 */
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Sends one card of a player's opening hand back for a new one during the mulligan phase.
	/// </summary>
	public class LocalMulliganService : LocalPlayService, MulliganService
	{
		protected override ServiceFailure Validate(Play play)
		{
			Effect blocking = GetBlockingEffect();
			// Only the type is checked here, not ValidateBlockingEffect, so an empty queue also
			// gives NotMulliganPhase and the blocking effect's player is never compared; the
			// Mulligan component below decides who may answer.
			if (!(blocking is MulliganPhaseBlockingEffect))
			{
				return ServiceFailure.NotMulliganPhase;
			}
			Entity player = EntityModel.GetEntityById(play.PlayerId);
			if (player == null || !player.HasComponent<Mulligan>())
			{
				return ServiceFailure.WrongPlayer;
			}
			Entity card = EntityModel.GetEntityById(play.CardId);
			if (card == null || !card.HasComponent<InitialDraw>())
			{
				return ServiceFailure.MustOnlyMulliganInitialCards;
			}
			// A card from the opening hand that belongs to the other player, or has no Owner,
			// fails as WrongPlayer, not MustOnlyMulliganInitialCards.
			Owner owner = card.GetComponent<Owner>();
			if (owner == null || owner.OwnerId != play.PlayerId)
			{
				return ServiceFailure.WrongPlayer;
			}
			return ServiceFailure.DidNotFail;
		}

		protected override void Apply(Play play)
		{
			var effect = Instances.Acquire<MulliganEffect>();
			effect.PlayerId = play.PlayerId;
			effect.TargetId = play.CardId;
			Interrupt(effect);
		}
	}
}
