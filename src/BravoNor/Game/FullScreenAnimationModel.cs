/*
 * Counts how many full-screen animations are running. Only the first StartFullScreen hides the top
 * HUD and sends the started signal, and only the StopFullscreen that brings the count back to zero
 * restores the HUD and sends the stopped signal. For example, start, start, stop leaves the count
 * at 1 and the HUD still hidden, so every start needs a matching stop.
 */
using BravoNor.UI;

namespace BravoNor.Game
{
	public class FullScreenAnimationModel
    {
		int FullScreenCount;

		public FullScreenAnimationModel()
        {
			
		}

		[Inject]
		public OverrideTopHudConfigSignal OverrideTopHudConfigSignal { private get; set; }

		[Inject]
		public RemoveOverrideTopHudConfigSignal RemoveOverrideTopHudConfigSignal { private get; set; }

		[Inject]
		public FullScreenStartedSignal FullScreenStartedSignal { private get; set; }

		[Inject]
		public FullScreenStoppedSignal FullScreenStoppedSignal { private get; set; }

		public void StartFullScreen()
        {
			FullScreenCount++;
			if (FullScreenCount == 1)
			{
				PushTopHud();
				FullScreenStartedSignal.Dispatch();
			}
        }

		public void StopFullscreen()
		{
			FullScreenCount--;
			if (FullScreenCount == 0)
			{
				PopTopHud();
				FullScreenStoppedSignal.Dispatch();
			}
		}

		public virtual bool GetIsFullscreen()
		{
			return FullScreenCount > 0;
		}

		private void PushTopHud()
		{
			OverrideTopHudConfigSignal.Dispatch(TopHudConfig.HiddenConfig);
		}

		private void PopTopHud()
		{
			RemoveOverrideTopHudConfigSignal.Dispatch();
		}
	}
}
