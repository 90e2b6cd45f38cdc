using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.AgeGate
{
	/// <summary>
	/// The age gate a new player is shown at the boot: the age the player enters and a confirm.
	/// </summary>
	public class AgeGateScreenView : View
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		public InputField AgeInput;

		public readonly Signal ConfirmClickedSignal = new Signal();

		public void HandleConfirmClicked()
		{
			ConfirmClickedSignal.Dispatch();
		}

		/// <summary>
		/// Pops the top screen, which is this one while it shows.
		/// </summary>
		public void Close()
		{
			ScreenLoader.PopScreen();
		}
	}
}
