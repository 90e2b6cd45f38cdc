using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// A player keeps the rest of the opening hand; the phase ends once no player may mulligan.
	/// </summary>
	public class LocalEndMulliganService : LocalPlayService, EndMulliganService
	{
		protected override ServiceFailure Validate(Play play)
		{
			if (!(GetBlockingEffect() is MulliganPhaseBlockingEffect))
			{
				return ServiceFailure.NotMulliganPhase;
			}
			Entity player = EntityModel.GetEntityById(play.PlayerId);
			if (player == null || !player.HasComponent<Mulligan>())
			{
				return ServiceFailure.WrongPlayer;
			}
			return ServiceFailure.DidNotFail;
		}

		protected override void Apply(Play play)
		{
			var effect = Instances.Acquire<EndMulliganEffect>();
			effect.PlayerId = play.PlayerId;
			Interrupt(effect);
		}
	}
}
