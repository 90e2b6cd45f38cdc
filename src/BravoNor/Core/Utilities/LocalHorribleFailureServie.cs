using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Ends a game that can no longer go on: the player of the play is taken as having lost.
	/// </summary>
	public class LocalHorribleFailureServie : LocalPlayService, HorribleFailureService
	{
		protected override ServiceFailure Validate(Play play)
		{
			Effect blocking = GetBlockingEffect();
			return blocking is UnresolvableBlockingEffect ? ServiceFailure.GameAlreadyOver : ServiceFailure.DidNotFail;
		}

		protected override void Apply(Play play)
		{
			var lose = Instances.Acquire<LoseEffect>();
			lose.PlayerId = play.PlayerId;
			Interrupt(lose);
		}
	}
}
