/*
 * Command that invokes an injected Action, so a signal bound to it runs that Action.
 */
using BravoNor.Application;
using strange.extensions.injector.api;
using System;

namespace BravoNor.Common
{
	public class FireActionFromSignalCommand : HeroesCommand
	{
		public FireActionFromSignalCommand()
		{
		}

		[Inject]
		public Action Action { private get; set; }

		public override void Execute()
		{
			Action.Invoke();
		}
	}
}
