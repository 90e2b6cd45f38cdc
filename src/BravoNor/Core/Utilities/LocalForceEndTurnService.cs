using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Ends whatever the player is deciding when the turn timer runs out: a pending target choice,
	/// a superblock choice or a phase.
	/// </summary>
	public class LocalForceEndTurnService : LocalPlayService, ForceEndTurnService
	{
		protected override ServiceFailure Validate(Play play)
		{
			Effect blocking = GetBlockingEffect();
			if (blocking == null)
			{
				return ServiceFailure.NoBlockingEffect;
			}
			if (blocking is UnresolvableBlockingEffect)
			{
				return ServiceFailure.GameAlreadyOver;
			}
			if (!(blocking is BlockingEffect))
			{
				return ServiceFailure.CantEndTurn;
			}
			if (blocking.PlayerId != Entity.INVALID_ID && blocking.PlayerId != play.PlayerId)
			{
				return ServiceFailure.WrongPlayer;
			}
			return ServiceFailure.DidNotFail;
		}

		protected override void Apply(Play play)
		{
			GetBlockingEffect().Resolve();
		}
	}
}
