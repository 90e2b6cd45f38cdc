/*
 * Validates a card play in two stages, the phase first and then a pooled composite validator. On
 * success it queues a play card effect ahead of the waiting phase effect.
 */
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Plays a card from the hand in a main or surprise phase, after the play card validator has
	/// accepted the card, its target and its cost.
	/// </summary>
	public class LocalPlayCardService : LocalPlayService, PlayCardService
	{
		[Inject]
		public ValidatorFactory ValidatorFactory { private get; set; }

		protected override ServiceFailure Validate(Play play)
		{
			Effect blocking = GetBlockingEffect();
			// Any head that is not a surprise phase is checked as a main phase; a null head still
			// yields NoBlockingEffect, and an ended game GameAlreadyOver.
			ServiceFailure failure = blocking is SurprisePhaseBlockingEffect
				? ValidateBlockingEffect<SurprisePhaseBlockingEffect>(play)
				: ValidateBlockingEffect<MainPhaseBlockingEffect>(play);
			if (failure != ServiceFailure.DidNotFail)
			{
				return failure;
			}
			return ValidateWith(ValidatorFactory.CreatePlayCardValidator(), play);
		}

		protected ServiceFailure ValidateWith(Validator validator, Play play)
		{
			// Only the first reported error is returned, and a validator that fails without adding
			// one gives InvalidPlay. The list and the validator both go back to the pool before
			// returning, so neither may be kept.
			var errors = Instances.Acquire<PoolableList<ServiceFailure>>();
			bool valid = validator.Validate(play, errors);
			ServiceFailure failure = ServiceFailure.DidNotFail;
			if (!valid)
			{
				failure = errors.Count > 0 ? errors[0] : ServiceFailure.InvalidPlay;
			}
			Instances.Return(errors);
			Instances.Return(validator);
			return failure;
		}

		protected override void Apply(Play play)
		{
			var effect = Instances.Acquire<PlayCardEffect>();
			effect.PlayerId = play.PlayerId;
			effect.SourceId = play.CardId;
			// The card is both source and target of its own play; the chosen targets travel
			// separately.
			effect.TargetId = play.CardId;
			effect.SelectedTargetIds.AddRange(play.Targets);
			effect.OrderInTargetLocation = play.OrderInTargetLocation;
			Interrupt(effect);
		}
	}
}
