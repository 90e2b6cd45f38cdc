/*
 * Connects the ad root object's enable and disable signals to the client's HandleEnabled and
 * HandleDisabled, so the client follows the object's active state. If the feature throttle is off
 * at registration, the object is deactivated and no listeners are attached.
 */
using BravoNor.Common;
using BravoNor.Engine;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Supersonic
{
	public class SupersonicViewMediator : Mediator
	{
		[Inject]
		public SupersonicStrangeView View { private get; set; }
		
		[Inject]
		public ISupersonicClient SupersonicClient { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }
		
		[Inject]
		public ISupersonicFeatureThrottle SupersonicFeatureThrottle { private get; set; }

		public override void OnRegister()
		{
			OnFeatureTogglesLoaded();
		}

		public override void OnRemove()
		{
			// Both listeners are removed here whether or not registration attached them.
			View.Enabled.RemoveListener(HandleViewEnabled);
			View.Disabled.RemoveListener(HandleViewDisabled);
		}
		
		private void OnFeatureTogglesLoaded()
		{
			if (!SupersonicFeatureThrottle.IsSupersonicEnabled())
			{
				ChannelLogger.LogDebug("ADS", "Deactivating Supersonic game object.");
				// Deactivating the object also raises its Disabled signal, but no listener is
				// attached yet, so the client is not told.
				View.gameObject.SetActive(false);
				return;
			}

			View.Enabled.AddListener(HandleViewEnabled);
			View.Disabled.AddListener(HandleViewDisabled);
		}

		private void HandleViewEnabled()
		{
			SupersonicClient.HandleEnabled();
		}

		private void HandleViewDisabled()
		{
			SupersonicClient.HandleDisabled();
		}
	}
}
