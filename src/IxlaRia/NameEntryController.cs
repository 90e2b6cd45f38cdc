/*
 * Opens the name entry screen at most once at a time and submits a chosen display name through
 * IxlaRiaWrapper. The result is reported both as a SocialViewStatusEventSignal and to the caller's
 * callback.
 */
using UnityEngine;

namespace IxlaRia
{
	public class NameEntryController
	{
		[Inject]
		public IScreenLoader ScreenLoader { get; set; }

		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { get; set; }
		
		[Inject]
		public IxlaRiaUser IxlaRiaUser { get; set; }

		[Inject]
		public SocialViewStatusEventSignal SocialViewStatusEventSignal { get; set; }

		private NameEntryView nameEntryView;
		
		public NameEntryController()
		{
		}

		public void ShowNameEntryView()
		{
			if (nameEntryView == null)
			{
				nameEntryView = ScreenLoader.LoadScreenView<NameEntryView>(PrefabPathConfigKey.NameEntry);
				// Clearing the field on close lets the next ShowNameEntryView load a fresh screen.
				nameEntryView.OnViewClosedSignal.AddOnce (() => this.nameEntryView = null);
			}
		}

		public void SubmitName(string name, NimbleCommands.NimbleCommandDelegate SubmitNameCallback)
		{
			// This needs an open view. The button stays disabled after the reply, and the mediator
			// re-enables it when the text changes.
			nameEntryView.SubmitButtonSetInteractable(false);
			IxlaRiaWrapper.SetPersonaDisplayName(name, (status) => 
			{
				if(status == NimbleCommands.NimbleCommandStatus.Success)
				{
					// The status event fires before DisplayName is updated, so listeners of that
					// event still read the old name.
					EventSubmitNameSuccessful();
					IxlaRiaUser.DisplayName = name;
				}
				else
				{
					EventSubmitNameFailed();
				}
				SubmitNameCallback(status); 
			} );
		}

		private void SendViewStatusChange(SocialViewAction action)
		{
			// If the screen closed before the reply arrived, the event carries a null object.
			GameObject viewGameObject = (null != this.nameEntryView) ? this.nameEntryView.gameObject : null;
			SocialViewStatusEventSignal.Dispatch(new SocialViewStatusParams(viewGameObject, SocialViewLayer.NameEntry, action));
		}

		private void EventSubmitNameFailed()
		{
			SendViewStatusChange( SocialViewAction.FailureNimbleSubmitData );
		}

		private void EventSubmitNameSuccessful()
		{
			SendViewStatusChange( SocialViewAction.Completed );
		}
	}
}
