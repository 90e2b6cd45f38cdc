/*
 * Unity view holding the chat panel and the three message sound names its mediator plays.
 */
using IxlaRia;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
	public class HeroesChatView : View
	{
		public PlayerChatView PlayerChatView;
		public string IncomingMessageSound;
		public string OutgoingMessageSound;
		public string SystemMessageSound;

		public HeroesChatView()
		{
		}
		protected override void Awake()
		{
			base.Awake();

			// After base.Awake, attaches the keyboard-dismiss workaround to the chat input,
			// passing the panel's value-changed and end-edit handlers.
			UnityInputKeyboardDismissWorkaround.AddComponentToInputField(
				PlayerChatView.MessageInput,
				PlayerChatView.OnMessageValueChanged,
				PlayerChatView.OnTextInputEndEdit
			);
		}
	}
}
