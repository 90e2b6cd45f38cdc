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

		/// <summary>
		/// When this player is the last one who may mulligan, the phase ends with this play: its
		/// blocking effect resolves and the phase end follows the player's end of mulligan.
		/// </summary>
		protected override void Apply(Play play)
		{
			Effect blocking = GetBlockingEffect();
			if (IsLastPlayerToMulligan(play.PlayerId))
			{
				blocking.Resolve();
				Effects.AddAfterCurrentGroup(Instances.Acquire<MulliganPhaseEndEffect>());
			}

			var effect = Instances.Acquire<EndMulliganEffect>();
			effect.PlayerId = play.PlayerId;
			Interrupt(effect);
		}

		private bool IsLastPlayerToMulligan(int playerId)
		{
			foreach (Entity entity in EntityModel.GetAllEntities())
			{
				if (entity.Id != playerId && entity.HasComponent<Player>() && entity.HasComponent<Mulligan>())
				{
					return false;
				}
			}
			return true;
		}
	}
}
