/*
 * Splash view: ShowPlayButton activates the assigned play button object, and HandleButtonPressed
 * relays a press to ButtonPressedSignal listeners.
 */
namespace BravoNor.SplashScreen
{
	using strange.extensions.mediation.impl;
	using strange.extensions.signal.impl;
	
	using UnityEngine;
	
	public class SplashScreenView : View
	{
		public GameObject PlayButton;

		public Signal ButtonPressedSignal = new Signal();
		
		public void ShowPlayButton()
		{
			PlayButton.SetActive(true);
		}
		
		public void HandleButtonPressed()
		{
			ButtonPressedSignal.Dispatch();
		}
	}
}
