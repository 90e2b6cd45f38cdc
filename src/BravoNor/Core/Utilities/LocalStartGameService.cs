using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Starts a set-up game: the start effect is queued and run until the first player decision.
	/// </summary>
	public class LocalStartGameService : LocalPlayService, StartGameService
	{
		[Inject]
		public History History { private get; set; }

		protected override ServiceFailure Validate(Play play)
		{
			// A game starts once; after that the queue always holds the effect it waits on.
			return Effects.HasNext() ? ServiceFailure.InvalidPlay : ServiceFailure.DidNotFail;
		}

		protected override void Apply(Play play)
		{
			History.AddRecord<StartGameRecord>();
			Effects.AddGroup(Instances.Acquire<StartGameEffect>());
		}
	}
}
