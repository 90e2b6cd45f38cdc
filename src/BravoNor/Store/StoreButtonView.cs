/*
 * Unity view for the store entry button: it forwards taps as a signal unless interaction is
 * disabled, shows or hides a numeric notification badge, and runs an expiring-offer banner whose
 * countdown hides the banner when it completes. All three are driven from outside by the mediator.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.Store
{ 
	public class StoreButtonView : View
	{
		/// <summary>
		/// The tab opened on a tap when no new-offer badge sends the tap to Featured instead.
		/// </summary>
		public StoreTab LandingPage = StoreTab.Default;

		public GameObject NotificationBadge;
		public TextMeshProUGUI NotificationCount;
		public GameObject ExpiringOfferBanner;
		public TextMeshProUGUI ExpiringOfferBannerText;
		public readonly Signal OnButtonTappedSignal = new Signal();
		/// <summary>
		/// Categories whose counts this button's badge adds up; each button instance sets its own
		/// list.
		/// </summary>
		public List<StoreButtonViewBadgeCountCategory> BadgeCounterCategories = new List<StoreButtonViewBadgeCountCategory>();

		private bool InteractionDisabled;
		
		private FormattedCountDownTextUpdaterView FormattedCountDownTextUpdaterView;
	
		protected override void Awake()
		{
			if (ExpiringOfferBanner != null)
			{
				ExpiringOfferBanner.SetActive(false);
			}

			base.Awake();
		}

		public void OnButtonTapped()
		{
			if (InteractionDisabled)
			{
				return;
			}
			
			OnButtonTappedSignal.Dispatch();
		}
		
		public void SetNotificationBadgeCount(int count)
		{
			// Zero or negative counts hide the badge and leave the previous text in place.
			if (count <= 0)
			{
				NotificationBadge.SetActive(false);
			}
			else
			{
				NotificationBadge.SetActive(true);
				NotificationCount.text = count.ToString();
			}
		}

		public void SetExpiringOfferBanner(DateTime expiration)
		{
			// Without the banner text there is nothing to count down into, so the banner is left
			// unchanged.
			if (null == ExpiringOfferBannerText || null == ExpiringOfferBannerText.gameObject)
			{
				return;
			}
			
			// The countdown component is added once and then reused; on later calls the old
			// completion listener is removed first, so repeated calls never stack duplicate
			// DisableExpiringOfferBanner listeners.
			if (FormattedCountDownTextUpdaterView == null)
			{
				FormattedCountDownTextUpdaterView = ExpiringOfferBannerText.gameObject.AddComponent<FormattedCountDownTextUpdaterView>();
				FormattedCountDownTextUpdaterView.FormatPatternKey = "STORE_OFFER_EXPIRATION";
				FormattedCountDownTextUpdaterView.SettableText = new TextMeshProUguiSettableText(ExpiringOfferBannerText);
			}
			else
			{
				FormattedCountDownTextUpdaterView.CountDownCompleteSignal.RemoveListener(DisableExpiringOfferBanner);
			}
	        
			FormattedCountDownTextUpdaterView.SetEndOfCountdown(expiration);
			FormattedCountDownTextUpdaterView.CountDownCompleteSignal.AddListener(DisableExpiringOfferBanner);
	        
			ExpiringOfferBanner.SetActive(true);
		}

		public void SetInteractionDisabled(bool disable)
		{
			InteractionDisabled = disable;
		}
		
		public void DisableExpiringOfferBanner()
		{
			if (ExpiringOfferBanner != null)
			{
				ExpiringOfferBanner.SetActive(false);
			}
		}
	}
}
