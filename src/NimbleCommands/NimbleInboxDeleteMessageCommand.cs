/*
 * Deletes one injected inbox message. A debug message is removed locally only and reports Success
 * at once. Any other message is deleted on the server first, with the command retained until
 * OnMessageDeleted, which removes the local copy only on success and then releases the command.
 */
using System.Collections.Generic;
using IxlaRia;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleInboxDeleteMessageSignal : strange.extensions.signal.impl.Signal<InboxRecord, NimbleCommandDelegate> { }
	
	public class NimbleInboxDeleteMessageCommand : NimbleCommand
	{
		[Inject]
		public InboxRecord InboxRecord { private get; set; }
		
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		[Inject]
		public InboxDatabase InboxDatabase { private get; set; }
		
		public override void Execute()
		{
			DeleteMessage();
		}
		
		void DeleteMessage()
		{
			// Readiness is checked even for debug messages, which never reach the server.
			if (!IxlaRiaWrapper.NimbleNexus.IsReady)
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.FailNimbleNotReady);
			}
			else if(InboxRecord.IsDebugMessage)
			{
				RemoveLocalMessage();
				
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
			}
			else
			{
				Retain();
				
				IxlaRiaWrapper.NimbleInbox.DeleteMessage(InboxRecord.MessageId, OnMessageDeleted);
			}
		}
		
		void OnMessageDeleted(NimbleBridge_Error response)
		{
			if (NimbleErrorUtilities.IsSuccess(response))
			{
				RemoveLocalMessage();
				
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
			}
			else
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
			}

			Release();
		}
		
		void RemoveLocalMessage()
		{
			if (InboxDatabase != null)
			{
				InboxDatabase.Remove(InboxRecord);
			}
		}
	}
}
