/*
 * Plays a sound for each chat message added to the view. Each of the view's three message-added
 * signals triggers a GenericSoundSignal dispatch with the matching sound name from the view's
 * public fields.
 */
using BravoNor.Game;
using strange.extensions.mediation.impl;
using IxlaRia;
using UnityEngine.UI;
using BravoNor.Common;
using BravoNor.Decks;
using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.Social
{
	public class HeroesChatMediator : Mediator
	{
		[Inject]
		public HeroesChatView View { private get; set; }
		[Inject]
		public GenericSoundSignal GenericSoundSignal { private get; set; }

		public override void OnRegister()
		{
			View.PlayerChatView.OnIncomingMessageAddedSignal.AddListener(HandleIncomingMessageAdded);
			View.PlayerChatView.OnOutgoingMessageAddedSignal.AddListener(HandleOutgoingMessageAdded);
			View.PlayerChatView.OnSystemMessageAddedSignal.AddListener(HandleSystemMessageAdded);
		}

		/// <summary>
		/// Removes exactly the listeners added in OnRegister, so a removed view stops triggering
		/// sounds.
		/// </summary>
		public override void OnRemove()
		{
			View.PlayerChatView.OnIncomingMessageAddedSignal.RemoveListener(HandleIncomingMessageAdded);
			View.PlayerChatView.OnOutgoingMessageAddedSignal.RemoveListener(HandleOutgoingMessageAdded);
			View.PlayerChatView.OnSystemMessageAddedSignal.RemoveListener(HandleSystemMessageAdded);
		}

		void HandleIncomingMessageAdded()
		{
			// The three handlers differ only in which of the view's sound names they wrap.
			GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.IncomingMessageSound));
		}

		void HandleOutgoingMessageAdded()
		{
			GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.OutgoingMessageSound));
		}

		void HandleSystemMessageAdded()
		{
			GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.SystemMessageSound));
		}
	}
}
