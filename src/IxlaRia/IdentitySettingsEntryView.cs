/*
 * Holds the widgets of one identity row, with login and logout containers for Facebook, Google
 * Play and DrateDor, and turns button clicks into parameterless signals that its mediator
 * forwards. Setup switches which container of a provider is shown. PopulatePlayerNameAndImage
 * fills in the name label and starts a coroutine that downloads the profile picture and assigns it
 * as a sprite. The signals are created in Awake, and the button listeners are cleared again in
 * OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace IxlaRia
{
	public class IdentitySettingsEntryView : strange.extensions.mediation.impl.View
	{
		/// <summary>
		/// Selects which provider's widgets Setup, PopulatePlayerNameAndImage and the picture
		/// download act on; the DRATEDOR widgets are the fields with the EA prefix.
		/// </summary>
		public enum SECONDARY_AUTHENTICATOR_TYPE
		{
			FACEBOOK,
			DRATEDOR,
			GOOGLE_PLAY
		}
				
		[SerializeField]
		public GameObject FacebookLoginContainer;
		
		[SerializeField]
		public GameObject FacebookLogoutContainer;
		
		[SerializeField]
		public GameObject GooglePlayLoginContainer;
		
		[SerializeField]
		public GameObject GooglePlayLogoutContainer;

		[SerializeField]
		public GameObject EALoginContainer;

		[SerializeField]
		public GameObject EALogoutContainer;

		[SerializeField]
		public Image FacebookPlayerImage;
		
		[SerializeField]
		public Image GooglePlayPlayerImage;
		
		[SerializeField]
		public Text FacebookPlayerName;
		
		[SerializeField]
		public Text GooglePlayPlayerName;

		[SerializeField]
		public Text DrateDorEmailId;
		
		[SerializeField]
		public Button FacebookLoginButton;
		
		[SerializeField]
		public Button FacebookLogoutButton;
		
		[SerializeField]
		public Button GooglePlayLoginButton;
		
		[SerializeField]
		public Button GooglePlayLogoutButton;

		[SerializeField]
		public Button EALoginButton;

		[SerializeField]
		public Button EALogoutButton;
		
		/// <summary>
		/// These are assigned in Awake, not at declaration, so anything that subscribes before
		/// Awake has run would see null.
		/// </summary>
		public strange.extensions.signal.impl.Signal OnLoginFacebookButtonPressedSignal;
		public strange.extensions.signal.impl.Signal OnLogoutFacebookButtonPressedSignal;

		public strange.extensions.signal.impl.Signal OnLoginGooglePlayButtonPressedSignal;
		public strange.extensions.signal.impl.Signal OnLogoutGooglePlayButtonPressedSignal;

		public strange.extensions.signal.impl.Signal OnDrateDorLoginButtonPressedSignal;
		public strange.extensions.signal.impl.Signal OnDrateDorLogoutButtonPressedSignal;

		public IdentitySettingsEntryView()
		{
		}
		
		protected override void Awake()
		{
			base.Awake();
			
			OnLoginFacebookButtonPressedSignal = new strange.extensions.signal.impl.Signal();
			OnLogoutFacebookButtonPressedSignal = new strange.extensions.signal.impl.Signal();
			
			OnLoginGooglePlayButtonPressedSignal = new strange.extensions.signal.impl.Signal();
			OnLogoutGooglePlayButtonPressedSignal = new strange.extensions.signal.impl.Signal();

			OnDrateDorLoginButtonPressedSignal = new strange.extensions.signal.impl.Signal();
			OnDrateDorLogoutButtonPressedSignal = new strange.extensions.signal.impl.Signal();

			// Each button click dispatches its signal; the two DrateDor signals are driven by the
			// EA-named buttons.
			ViewUtils.BindSignalToButton(FacebookLoginButton, OnLoginFacebookButtonPressedSignal);
			ViewUtils.BindSignalToButton(FacebookLogoutButton, OnLogoutFacebookButtonPressedSignal);
			ViewUtils.BindSignalToButton(GooglePlayLoginButton, OnLoginGooglePlayButtonPressedSignal);
			ViewUtils.BindSignalToButton(GooglePlayLogoutButton, OnLogoutGooglePlayButtonPressedSignal);
			ViewUtils.BindSignalToButton(EALoginButton, OnDrateDorLoginButtonPressedSignal);
			ViewUtils.BindSignalToButton(EALogoutButton, OnDrateDorLogoutButtonPressedSignal);
		}

		/// <summary>
		/// Only one pair of containers is touched per call. Logged in shows the logout container
		/// and hides the login one, logged out does the reverse, and other providers' containers
		/// keep their current state.
		/// </summary>
		public void Setup(SECONDARY_AUTHENTICATOR_TYPE authenticator, bool isLoggedIn)
		{
			if (authenticator == SECONDARY_AUTHENTICATOR_TYPE.FACEBOOK)
			{
				FacebookLoginContainer.SetActive(!isLoggedIn);
				FacebookLogoutContainer.SetActive(isLoggedIn);
			}
			else if(authenticator == SECONDARY_AUTHENTICATOR_TYPE.DRATEDOR)
			{
				EALoginContainer.SetActive(!isLoggedIn);
				EALogoutContainer.SetActive(isLoggedIn);
			}
			else if(authenticator == SECONDARY_AUTHENTICATOR_TYPE.GOOGLE_PLAY)
			{
				GooglePlayLoginContainer.SetActive(!isLoggedIn);
				GooglePlayLogoutContainer.SetActive(isLoggedIn);
			}
		}

		/// <summary>
		/// The name goes to the matching label; for DRATEDOR it is shown as the email text and
		/// only if that label is assigned.
		/// </summary>
		public void PopulatePlayerNameAndImage(SECONDARY_AUTHENTICATOR_TYPE authenticator, string name, string picURL)
		{
			if (authenticator == SECONDARY_AUTHENTICATOR_TYPE.FACEBOOK)
			{
				FacebookPlayerName.text = name;
			}
			else if (authenticator == SECONDARY_AUTHENTICATOR_TYPE.DRATEDOR)
			{
				if (DrateDorEmailId != null)
				{
					DrateDorEmailId.text = name;
				}
			}
			else if (authenticator == SECONDARY_AUTHENTICATOR_TYPE.GOOGLE_PLAY)
			{
				GooglePlayPlayerName.text = name;
			}

			// The picture download starts only for a non-empty URL; with null or empty the current
			// image stays as it is.
			if (!string.IsNullOrEmpty(picURL))
			{
				StartCoroutine(LoadPlayerPicFromWebOrCache(authenticator, picURL));
			}
		}
		
		private IEnumerator LoadPlayerPicFromWebOrCache(SECONDARY_AUTHENTICATOR_TYPE authenticator, string url)
		{
			// Yielding the WWW object suspends the coroutine until the request finishes, so the
			// code below runs in a later frame; an error string ends it without changing any
			// image.
			WWW www = new WWW(url);
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error))
			{
				yield break;
			}
			
			// LoadImage replaces the texture's size and contents with the decoded image, so the 50
			// by 50 given here is only a starting size.
			Texture2D texture = new Texture2D(50, 50);
			texture.LoadImage(www.bytes);

			// An ArgumentException while creating or assigning the sprite is swallowed, leaving
			// the previous image in place.
			try
			{
				// The sprite always covers the texture rect from (0,0) to (50,50), measured from
				// the bottom-left, with its pivot at the centre; for a larger picture only that
				// corner is used.
				Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 50, 50), new Vector2(0.5f, 0.5f));
				
				// An DRATEDOR picture is downloaded but not shown anywhere.
				if (authenticator == SECONDARY_AUTHENTICATOR_TYPE.FACEBOOK)
				{
					FacebookPlayerImage.sprite = sprite;
				}
				else if (authenticator == SECONDARY_AUTHENTICATOR_TYPE.GOOGLE_PLAY)
				{
					GooglePlayPlayerImage.sprite = sprite;
				}
			}
			catch (ArgumentException e)			
			{
			}
			
		}
		
		/// <summary>
		/// SetActive is called only when the requested visibility differs from the object's own
		/// active flag, so repeated calls with the same value do nothing.
		/// </summary>
		public void SetVisibility(bool visible)
		{
			if (gameObject.activeSelf && visible == false)
			{
				gameObject.SetActive(false);
			}
			else if (gameObject.activeSelf == false && visible)
			{
				gameObject.SetActive(true);
			}
		}
				
		protected override void OnDestroy()
		{
			// RemoveAllListeners clears only listeners added at runtime; ones set up in the
			// Inspector stay.
			FacebookLoginButton.onClick.RemoveAllListeners();
			FacebookLogoutButton.onClick.RemoveAllListeners();
			
			GooglePlayLoginButton.onClick.RemoveAllListeners();
			GooglePlayLogoutButton.onClick.RemoveAllListeners();

			EALoginButton.onClick.RemoveAllListeners();
			EALogoutButton.onClick.RemoveAllListeners();

			base.OnDestroy();
		}
		
	}
}
