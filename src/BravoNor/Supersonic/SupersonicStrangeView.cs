/*
 * Re-raises Unity's OnEnable and OnDisable callbacks as parameterless signals, which the mediator
 * forwards to the ad client.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Supersonic
{
	public class SupersonicStrangeView : View
	{
		public Signal Enabled = new Signal();
		public Signal Disabled = new Signal();
	
		private void OnEnable()
		{
			Enabled.Dispatch();
		}

		private void OnDisable()
		{
			Disabled.Dispatch();
		}
	}
}
