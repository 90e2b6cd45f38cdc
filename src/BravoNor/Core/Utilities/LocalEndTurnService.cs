using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Ends the phase a player is deciding in: EndMainPhase answers a main phase, EndSurprisePhase
	/// a surprise phase. The phase's blocking effect resolves and the turn runs on.
	/// </summary>
	public class LocalEndTurnService : LocalPlayService, EndTurnService
	{
		protected override ServiceFailure Validate(Play play)
		{
			switch (play.Type)
			{
				case PlayType.EndMainPhase:
					return ValidateBlockingEffect<MainPhaseBlockingEffect>(play);
				case PlayType.EndSurprisePhase:
					return ValidateBlockingEffect<SurprisePhaseBlockingEffect>(play);
				default:
					return ServiceFailure.InvalidPlayType;
			}
		}

		protected override void Apply(Play play)
		{
			GetBlockingEffect().Resolve();
		}
	}
}
