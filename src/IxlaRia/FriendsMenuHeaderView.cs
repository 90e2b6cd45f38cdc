/*
 * Serves as the friends-menu header. Awake creates the back and add-friends signals and binds each
 * to its button so a mediator can react, and OnDestroy clears both buttons' click listeners before
 * the base teardown. The signals are null until Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	/// <summary>
	/// View for friend entry.
	/// </summary>
	public class FriendsMenuHeaderView : View
	{
		[SerializeField]
		public Button BackButton;
		[SerializeField]
		public Button AddFriendsButton;
        public Signal OnBackButtonPressedSignal;
		public Signal OnAddFriendsButtonPressedSignal;

        public FriendsMenuHeaderView() {}

		protected override void Awake()
		{
			base.Awake();
			OnBackButtonPressedSignal = new Signal();
			OnAddFriendsButtonPressedSignal = new Signal();

			ViewUtils.BindSignalToButton(BackButton, OnBackButtonPressedSignal);
			ViewUtils.BindSignalToButton(AddFriendsButton, OnAddFriendsButtonPressedSignal);
		}

		protected override void OnDestroy()
		{
			BackButton.onClick.RemoveAllListeners();
			AddFriendsButton.onClick.RemoveAllListeners();

			base.OnDestroy();
		}
	}
}
