/*
 * Confirmation screen for removing a friend. Its submit button is turned into a signal, and
 * assigning FriendRecord stores the record and then dispatches a signal.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
	public class RemoveFriendView : ScreenView
	{
		[SerializeField]
		public Button SubmitButton;

		public Signal OnSubmitButtonClickedSignal;
		public Signal OnFriendRecordSetSignal;

		private FriendRecord friendRecord;
		public FriendRecord FriendRecord { 
			get {
				return friendRecord;
			}
			set {
				friendRecord = value;
				OnFriendRecordSetSignal.Dispatch ();
			}
		}

		#region Interface Methods

		/// <summary>
		/// Changes only interactability; the click binding stays in place.
		/// </summary>
		public void SetRemoveButtonState(bool isActive)
		{
			SubmitButton.interactable = isActive;
		}

		#endregion

		#region UnityEngine

		protected override void Awake()
		{
			// Signals are created before binding the button and before base.Awake runs, so both
			// exist by the time any setup uses them.
			OnSubmitButtonClickedSignal = new Signal();
			OnFriendRecordSetSignal = new Signal();
			ViewUtils.BindSignalToButton(SubmitButton, OnSubmitButtonClickedSignal);

			base.Awake();
		}

		protected override void OnDestroy()
		{
			SubmitButton.onClick.RemoveAllListeners(); 
			base.OnDestroy();
		}

		#endregion
	}
}
