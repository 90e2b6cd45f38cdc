using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Keeps the drawn superblock card in the hand and ends the superblock phase.
	/// </summary>
	public class LocalEndSuperblockService : LocalPlayService, EndSuperblockService
	{
		protected override ServiceFailure Validate(Play play)
		{
			return ValidateBlockingEffect<SuperblockPhaseBlockingEffect>(play);
		}

		protected override void Apply(Play play)
		{
			var blocking = (SuperblockPhaseBlockingEffect) GetBlockingEffect();
			blocking.Resolve();

			var keep = Instances.Acquire<KeepSuperblockCardEffect>();
			keep.PlayerId = play.PlayerId;
			keep.DrawnCardId = blocking.DrawnCardId;
			Interrupt(keep);
		}
	}
}
