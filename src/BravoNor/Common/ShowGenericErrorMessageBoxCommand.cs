/*
 * Overlays the error message box as a blocking load with the injected parameters, and stays
 * retained until the screen is visible.
 */
using BravoNor.Application;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowGenericErrorMessageBoxCommand : HeroesCommand
	{
		[Inject]
		public GenericErrorMessageBoxParameters GenericErrorMessageBoxParameters { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public GenericErrorMessageBoxScreen Screen { private get; set; }

		public override void Execute()
		{
			Retain();

			Screen.PrefabPaths.Add("Prefabs/UI/GenericErrorMessageBox");
			// A new signal on each run, so any listener attached to an earlier signal on this
			// screen object is not called.
			Screen.OnVisibleSignal = new Signal();
			Screen.OnVisibleSignal.AddListener(HandleMessageBoxShown);
			Screen.Name = "GenericErrorMsgBox";
			Screen.Parameters = GenericErrorMessageBoxParameters;

			ScreenLoader.OverlayScreenBlocking(Screen);
		}

		private void HandleMessageBoxShown()
		{
			Release();
		}
	}
}
