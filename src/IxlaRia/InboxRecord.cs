/*
 * Wraps one inbox message as a database element keyed by its message id, parsing the JSON content
 * into InboxMessageContent with JsonUtility. GetSerializedContent writes that content back as
 * indented JSON.
 */
using UnityEngine;

namespace IxlaRia
{
	public class InboxRecord : ICarrotDatabaseElement
	{
		public string MessageId { get; private set; }
		public string SenderDisplayName { get; private set; }
		public string SenderPersonaID { get; private set; }
		public InboxMessageContent Content { get; private set; }
		public bool IsDebugMessage { get; private set; }

		virtual public string Key
		{
			get { return MessageId; }
		}

		/// <summary>
		/// Leaves SenderPersonaID null and IsDebugMessage false.
		/// </summary>
		public InboxRecord( NimbleBridge_MessagingInboxMessage message )
		{
			this.MessageId = message.messageId;
			this.SenderDisplayName = message.senderDisplayName;
			this.Content = JsonUtility.FromJson<InboxMessageContent>( message.messageContent );
		}

		/// <summary>
		/// Both sender fields stay null with this constructor.
		/// </summary>
		public InboxRecord( string messageId, string content, bool isDebugMsg )
		{
			this.MessageId = messageId;
			this.Content = JsonUtility.FromJson<InboxMessageContent>( content );
			this.IsDebugMessage = isDebugMsg;
		}

		public string GetSerializedContent()
		{
			return JsonUtility.ToJson ( this.Content, true );
		}
	}
}
