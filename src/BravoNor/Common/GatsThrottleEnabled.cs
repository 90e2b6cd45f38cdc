/*
 * Shows or hides its GameObject according to one GATS feature toggle. It checks the toggle at
 * Start and again whenever a throttle-changed signal names that toggle.
 */
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Common
{
	public class GatsThrottleEnabled : View
	{
		[SerializeField] private GatsFeatureToggleKeys Key;
		
		[Inject]
		public ThrottleValueChangedSignal ThrottleValueChangedSignal { private get; set; }
		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }
		
		private void OnThrottleValueChanged(string throttle)
		{
			// Throttles are matched by the enum name of Key, so the signal's string must equal
			// Key.ToString().
			if (throttle != Key.ToString())
			{
				return;
			}
			
			gameObject.SetActive(ThrottleLookup.IsThrottleEnabled(Key));
		}

		protected override void Start()
		{
			// The listener stays registered while the object is inactive, so a later change can
			// reactivate it. It is removed only on destroy.
			ThrottleValueChangedSignal.AddListener(OnThrottleValueChanged);
			gameObject.SetActive(ThrottleLookup.IsThrottleEnabled(Key));
		}
		
		protected override void OnDestroy()
		{
			ThrottleValueChangedSignal.RemoveListener(OnThrottleValueChanged);
		}
	}
}
