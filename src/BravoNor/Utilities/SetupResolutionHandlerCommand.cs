/*
 * On execution, starts whichever IResolutionHandler is bound by calling its Startup.
 */
using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Utilities
{
	public class SetupResolutionHandlerCommand : TimedCommand
	{
		[Inject]
		public IResolutionHandler ResolutionHandler { get; set; }

		protected override void OnExecute()
		{
			this.ResolutionHandler.Startup();
		}
	}
}
