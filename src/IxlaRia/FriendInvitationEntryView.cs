/*
 * Shows one pending friend invitation. Setup stores the friend record and displays its name. Awake
 * creates the accept and decline signals and binds them to their buttons, and GetPersonaId reads
 * the id from the stored record.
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
	public class FriendInvitationEntryView : View
	{
		[SerializeField]
		public Button AcceptButton;
		public Signal OnAcceptButtonPressedSignal;

		[SerializeField]
		public Button DeclineButton;
		public Signal OnDeclineButtonPressedSignal;

		[SerializeField]
		public Text Title;

		private FriendRecord FriendEntryData;

		public FriendInvitationEntryView() {}

		public void Setup(FriendRecord entryData)
		{
			FriendEntryData = entryData;
			Title.text = entryData.DisplayName;
		}

		protected override void Awake()
		{
			base.Awake();
			// The signals exist only after Awake, so listeners can be attached only after it has
			// run.
			OnAcceptButtonPressedSignal = new Signal();
			OnDeclineButtonPressedSignal = new Signal();

			ViewUtils.BindSignalToButton(AcceptButton, OnAcceptButtonPressedSignal);
			ViewUtils.BindSignalToButton(DeclineButton, OnDeclineButtonPressedSignal);
		}

		protected override void OnDestroy()
		{
			AcceptButton.onClick.RemoveAllListeners();
			DeclineButton.onClick.RemoveAllListeners();

			base.OnDestroy();
		}

		/// <summary>
		/// Returns this friend entry's persona.
		/// </summary>
		public string GetPersonaId()
		{
			// The record is set only by Setup, so this must not be called before Setup.
			return FriendEntryData.PersonaId;
		}
	}
}
