/*
 * Overlays the plain message box asynchronously and hands its parameters to the screen for the
 * view. Once the box is visible, it also broadcasts the parameters on
 * ConfigureGenericMessageBoxSignal and then releases.
 */
using BravoNor.Application;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowGenericMessageBoxCommand : HeroesCommand
	{
		[Inject]
		public GenericMessageBoxParameters GenericMessageBoxParameters { private get; set; }

		[Inject]
		public ConfigureGenericMessageBoxSignal ConfigureGenericMessageBoxSignal { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public GenericMessageBoxScreen Screen { private get; set; }

		public override void Execute()
		{
			Retain();

			Screen.PrefabPaths.Add("Bootstrap/GenericMessageBox");
			Screen.Name = "GenericMessageBox";
			Screen.OnVisibleSignal = new Signal();
			Screen.OnVisibleSignal.AddListener(HandleMessageBoxShown);
			// Must be set before OverlayScreenAsync, because the screen passes it to the view as
			// soon as the prefab is instantiated.
			Screen.GenericMessageBoxParameters = GenericMessageBoxParameters;
			ScreenLoader.OverlayScreenAsync(Screen);
		}

		private void HandleMessageBoxShown()
		{
			ConfigureGenericMessageBoxSignal.Dispatch(GenericMessageBoxParameters);
			Release();
		}
	}
}
