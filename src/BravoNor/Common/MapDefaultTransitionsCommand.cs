/*
 * Timed command that registers the default transition views by calling MapDefaultTransitions on
 * the injected factory.
 */
using BravoNor.Application;

namespace BravoNor.Common
{
	public class MapDefaultTransitionsCommand : TimedCommand
	{
		[Inject]
		public ScreenTransitionViewFactory ScreenTransitionViewFactory { private get; set; }

		protected override void OnExecute()
		{
			ScreenTransitionViewFactory.MapDefaultTransitions();
		}
	}
}
