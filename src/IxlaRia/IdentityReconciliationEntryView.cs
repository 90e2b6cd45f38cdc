/*
 * List item for one conflicting identity. Awake creates the accept signal and binds the button to
 * it. Setup stores a clone of the data, clears the selection icon, and then either shows the
 * display name or hides the label for a new profile. IsNewProfile always returns false here;
 * subclasses can override it, along with ShowNewProfile and ShowProfile, to change what is shown.
 */
using Carrot;
using strange.extensions.mediation.impl;
using strange.extensions.mediation.api;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
	public  class IdentityReconciliationEntryView : View, IIxlaRiaConfigurableView
	{
		public IIxlaRiaConfig IxlaRiaConfig { get; set; }
		
		public GameObject OnSelectedIcon;
		public GameObject NameLabel;
		public Button AcceptIdentityButton;
		public Signal OnAcceptIdentityButtonPressedSignal;

		public IdentityData IdentityData;
		
		protected override void Awake ()
		{
			base.Awake ();
			OnAcceptIdentityButtonPressedSignal = new Signal();
			AcceptIdentityButton.BindSignalToButton(OnAcceptIdentityButtonPressedSignal);
		}

		public void Setup(IdentityData data)
		{
			// The mediator reads this stored clone when the accept button is pressed.
			IdentityData = data.Clone();
			SelectIdentity(false);
			
			if (IsNewProfile(data))
			{
				ShowNewProfile();
				return;
			}
			ShowProfile(data);
		}

		protected virtual bool IsNewProfile(IdentityData data)
		{
			return false;
		}

		protected virtual void ShowNewProfile()
		{
			NameLabel.SetActive(false);
		}

		protected virtual void ShowProfile(IdentityData data)
		{
			NameLabel.GetComponent<Text>().text = data.DisplayName;
		}

		public void SelectIdentity(bool toggle)
		{
			OnSelectedIcon.SetActive(toggle);
		}

        /// <summary>
        /// Calls SetActive only when the active state would actually change.
        /// </summary>
        public void SetVisibility(bool visible)
        {
            if (gameObject.activeSelf && !visible) {
                gameObject.SetActive (false);
            } else if (!gameObject.activeSelf && visible) {
                gameObject.SetActive (true);
            }
        }

		protected override void OnDestroy ()
		{
			AcceptIdentityButton.onClick.RemoveAllListeners();
			base.OnDestroy();
		}
	}
}
