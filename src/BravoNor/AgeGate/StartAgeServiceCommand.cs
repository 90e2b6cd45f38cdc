/*
 * Timed command whose only job is to start the injected age validation service.
 */
using BravoNor.Application;

namespace BravoNor.AgeGate
{
	public class StartAgeServiceCommand : TimedCommand
	{
		[Inject]
		public AgeValidationService     AgeValidationService   { private get; set; }

		protected override void OnExecute()
		{
			AgeValidationService.Start();
		}
	}
}
