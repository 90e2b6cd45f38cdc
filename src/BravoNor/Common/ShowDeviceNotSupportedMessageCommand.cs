/*
 * Overlays the device-not-supported message screen asynchronously and keeps the command retained
 * until the screen reports it is visible.
 */
using BravoNor.Application;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowDeviceNotSupportedMessageCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public PrefabListLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			// Without Retain, the command would be released when Execute returns, before the
			// visible callback arrives.
			Retain();

			Screen.PrefabPaths.Add("Bootstrap/DeviceNotSupportedMessage");
			Screen.Name = "DeviceNotSupportedMessage";
			Screen.OnVisibleSignal = new Signal();
			Screen.OnVisibleSignal.AddListener(HandleMessageBoxShown);

			ScreenLoader.OverlayScreenAsync(Screen);
		}

		private void HandleMessageBoxShown()
		{
			Release();
		}
	}
}
