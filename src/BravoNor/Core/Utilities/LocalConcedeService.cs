using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// The player of the play gives up; the concession then stays at the head of the queue, which
	/// ends the game.
	/// </summary>
	public class LocalConcedeService : LocalPlayService, ConcedeService
	{
		[Inject]
		public ConcedeValidator ConcedeValidator { private get; set; }

		protected override ServiceFailure Validate(Play play)
		{
			var errors = Instances.Acquire<PoolableList<ServiceFailure>>();
			bool valid = ConcedeValidator.Validate(play, errors);
			ServiceFailure failure = valid ? ServiceFailure.DidNotFail
				: (errors.Count > 0 ? errors[0] : ServiceFailure.GameAlreadyOver);
			Instances.Return(errors);
			return failure;
		}

		protected override void Apply(Play play)
		{
			var concede = Instances.Acquire<ConcedeEffect>();
			concede.PlayerId = play.PlayerId;
			Interrupt(concede);
		}
	}
}
