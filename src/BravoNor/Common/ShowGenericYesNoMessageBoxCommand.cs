/*
 * Overlays the yes/no box asynchronously with a fade, names the screen after MessageBoxName and
 * carries the parameters' presence. It neither retains the command nor waits for the box to become
 * visible.
 */
using BravoNor.Application;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowGenericYesNoMessageBoxCommand : HeroesCommand
	{
		[Inject]
		public GenericYesNoMessageBoxParameters GenericYesNoMessageBoxParameters { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public GenericYesNoMessageLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			Screen.PrefabPaths.Add("Bootstrap/GenericYesNoMessageBox");
			Screen.Name = GenericYesNoMessageBoxParameters.MessageBoxName;
			// No listener is attached here, and the command finishes as soon as Execute returns.
			Screen.OnVisibleSignal = new Signal();
			Screen.Parameters = GenericYesNoMessageBoxParameters;
			Screen.ScreenConfig = new ScreenConfig
				{
					UseFade = true,
					Presence = GenericYesNoMessageBoxParameters.Presence
				};
			ScreenLoader.OverlayScreenAsync(Screen);
		}
	}
}
