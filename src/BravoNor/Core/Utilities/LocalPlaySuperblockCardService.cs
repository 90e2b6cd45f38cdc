using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Plays the superblock card drawn in the superblock phase, for free, and ends that phase.
	/// </summary>
	public class LocalPlaySuperblockCardService : LocalPlayService, PlaySuperblockCardService
	{
		protected override ServiceFailure Validate(Play play)
		{
			ServiceFailure failure = ValidateBlockingEffect<SuperblockPhaseBlockingEffect>(play);
			if (failure != ServiceFailure.DidNotFail)
			{
				return failure;
			}
			var blocking = (SuperblockPhaseBlockingEffect) GetBlockingEffect();
			return blocking.DrawnCardId == play.CardId ? ServiceFailure.DidNotFail : ServiceFailure.NotASuperblockCard;
		}

		protected override void Apply(Play play)
		{
			GetBlockingEffect().Resolve();

			var playCard = Instances.Acquire<PlayCardEffect>();
			playCard.PlayerId = play.PlayerId;
			playCard.SourceId = play.CardId;
			playCard.TargetId = play.CardId;
			playCard.SelectedTargetIds.AddRange(play.Targets);
			playCard.OrderInTargetLocation = play.OrderInTargetLocation;
			Interrupt(playCard);

			// Interrupted last so it runs first: it reads the hand the card is still in.
			var playSuperblock = Instances.Acquire<PlaySuperblockCardEffect>();
			playSuperblock.PlayerId = play.PlayerId;
			playSuperblock.TargetId = play.CardId;
			Interrupt(playSuperblock);
		}
	}
}
