/*
 * Deletes inbox messages on the server and clears the local InboxDatabase. Debug messages are
 * never sent to the server; if only debug messages exist, the local store is cleared directly. The
 * server path is asynchronous, so the command is retained until OnMessagesCleared releases it.
 */
using System.Collections.Generic;
using IxlaRia;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleInboxClearMessagesSignal : strange.extensions.signal.impl.Signal<NimbleCommandDelegate> { }
	
	public class NimbleInboxClearMessagesCommand : NimbleCommand
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		[Inject]
		public InboxDatabase InboxDatabase { private get; set; }
		
		public override void Execute()
		{
			DeleteAllMessages();
		}
		
		void DeleteAllMessages()
		{
			if (!IxlaRiaWrapper.NimbleNexus.IsReady)
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.FailNimbleNotReady);
			}
			else if(InboxDatabase != null)
			{
				List<string> messageIds = new List<string>();
				foreach(InboxRecord record in InboxDatabase.InboxRecords)
				{
					if (!record.IsDebugMessage)
					{
						messageIds.Add(record.MessageId);
					}
				}
				
				if (messageIds.Count > 0)
				{
					Retain();
					IxlaRiaWrapper.NimbleInbox.DeleteMessages(messageIds.ToArray(), OnMessagesCleared);
				}
				else if (InboxDatabase.InboxRecords.Count > 0)
				{
					ClearLocalMessages();
					NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
				}
				else
				{
					// An empty inbox counts as already cleared.
					NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
				}
			}
			else
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
			}
		}
		
		void OnMessagesCleared(NimbleBridge_Error response)
		{
			if (NimbleErrorUtilities.IsSuccess(response))
			{
				ClearLocalMessages();
			}
			
			// Success is reported even when the server delete fails; the local store is cleared
			// only when it succeeds.
			NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
			Release();
		}
		
		void ClearLocalMessages()
		{
			if (InboxDatabase != null)
			{
				InboxDatabase.Clear();
			}
		}
	}
}
