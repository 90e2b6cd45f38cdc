/*
 * Upsell screen whose Facebook login and add-friend buttons raise signals. Setters push login,
 * no-friends and COPPA status into Animator bool parameters and are skipped when there is no
 * Animator. The Facebook button is bound and unbound only when the Windows define check fails, so
 * on Windows it raises no signal. Finishing the close destroys the whole game object.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class LoginUpsellView : ScreenView
	{
		#region Fields and Properties

		/// <summary>
		/// Animator parameter names; they must match the parameters defined in the animator
		/// controller.
		/// </summary>
		private readonly string LOGGED_IN_PARAMETER = "loggedIn";
		private readonly string NO_FRIENDS_PARAMETER = "noFriends";
		private readonly string COPPA_COMPLIANT = "coppaCompliant";

		[SerializeField] public Button LoginFacebookButton;
		[SerializeField] public Button AddFriendsButton;

		public Signal OnLoginFacebookClickedSignal = new Signal();
		public Signal OnAddFriendClickedSignal = new Signal();

		#endregion

		#region Event Handlers

		protected override void Awake()
		{
			base.Awake();

			// The same Windows check guards binding here and listener removal in OnDestroy, so
			// both sides match.
			if (!BravoNor.Application.DefineReader.GetInstance().IsWindows(true))
			{
				ViewUtils.BindSignalToButton(LoginFacebookButton, OnLoginFacebookClickedSignal);
			}
			ViewUtils.BindSignalToButton(AddFriendsButton, OnAddFriendClickedSignal);
		}
		#endregion

		public void SetNoFriends(bool hasNoFriends)
		{
			if (Animator != null)
			{
				Animator.SetBool (NO_FRIENDS_PARAMETER, hasNoFriends);
			}
		}

		public void SetCoppaStatus(bool isCoppaCompliant)
		{
			if (Animator != null)
			{
				Animator.SetBool (COPPA_COMPLIANT, isCoppaCompliant);
			}
		}

		public void SetFbLoginStatus(bool loggedIn)
		{
			if (Animator != null)
			{
				Animator.SetBool (LOGGED_IN_PARAMETER, loggedIn);
			}
		}

		protected override void OnCloseDone()
		{
			Destroy(gameObject);
		}

		protected override void OnDestroy()
		{
			if (!BravoNor.Application.DefineReader.GetInstance().IsWindows(true))
			{
				LoginFacebookButton.onClick.RemoveAllListeners();
			}
			AddFriendsButton.onClick.RemoveAllListeners();
			base.OnDestroy();
		}
	}
}
