/*
 * Fetches up to InboxFetchMessageCount messages and replaces the whole InboxDatabase with them.
 * The command is retained from the request until OnMessagesFetched reports its status and releases
 * it.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleInboxFetchMessagesSignal : strange.extensions.signal.impl.Signal<NimbleCommandDelegate> { }
	
	public class NimbleInboxFetchMessagesCommand : NimbleCommand
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		[Inject]
		public InboxDatabase InboxDatabase { private get; set; }
		
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }
		
		public override void Execute()
		{
			FetchMessages();
		}
		
		void FetchMessages()
		{
			if (!IxlaRiaWrapper.NimbleNexus.IsReady)
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.FailNimbleNotReady);
				return;
			}
			
			Retain();
			
			IxlaRiaWrapper.NimbleInbox.FetchMessages(OnMessagesFetched, IxlaRiaConfig.GetInt(GeneralConfigKey.InboxFetchMessageCount));
		}

		void OnMessagesFetched(NimbleBridge_MessagingInboxMessage[] messages, NimbleBridge_InboxCursor cursor, NimbleBridge_Error response)
		{
			NimbleCommandStatus commandStatus = NimbleCommandStatus.Fail;
			// Messages returned alongside an error are still accepted; a success with null
			// messages just empties the database.
			if (NimbleErrorUtilities.IsSuccess(response) || (messages != null && messages.Length > 0))
			{
				if (InboxDatabase != null)
				{
					InboxDatabase.Clear();
					if (messages != null)
					{
						foreach(NimbleBridge_MessagingInboxMessage message in messages)
						{
							InboxDatabase.Add(message);
						}
					}
					// Success requires a database; without one the status stays Fail even for a
					// good response.
					commandStatus = NimbleCommandStatus.Success;
				}
			}
			
			NimbleCommandDelegate.Invoke(commandStatus);
			
			Release();
		}
	}
}
