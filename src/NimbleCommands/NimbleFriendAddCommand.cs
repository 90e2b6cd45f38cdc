/*
 * Sends a friend invitation to the player with the injected display name. The name is first
 * resolved to personas through Nexus, the first match's persona ID gets the invitation, and the
 * reason text of any invitation error selects the status reported. Nexus readiness is checked
 * before each of the two remote calls.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleFriendAddSignal : strange.extensions.signal.impl.Signal<string, NimbleCommandDelegate> { }
	
	public class NimbleFriendAddCommand : NimbleCommand
	{
		/// <summary>
		/// Supplied from NimbleFriendAddSignal's string argument.
		/// </summary>
		[Inject]
		public string FriendDisplayName { private get; set; }
		
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }
		
		public override void Execute()
		{
			SendFriendRequest();
		}
		
		void SendFriendRequest()
		{
			if (!IxlaRiaWrapper.NimbleNexus.IsReady)
			{
				OnAddFriendInvalid();
				return;
			}
			
			IxlaRiaWrapper.NimbleNexus.GetPersonaForDisplayName(FriendDisplayName,
																GetPersonaByDisplayNameCallback);
		}
		
		void GetPersonaByDisplayNameCallback(NimbleBridge_NexusPersona[] personas, NimbleBridge_Error response)
		{
			// An error or an empty result reports Fail; when several personas share the name, only
			// the first is invited.
			if (!NimbleErrorUtilities.IsSuccess(response) || personas.Length == 0)
			{
				OnGetPersonaByNameInvalid();
				return;
			}
			
			SendInvitation(personas[0].personaId);
		}
		
		void SendInvitation(string userId)
		{
			if (!IxlaRiaWrapper.NimbleNexus.IsReady)
			{
				OnAddFriendInvalid();
				return;
			}
			
			IxlaRiaWrapper.NimbleFriends.SendInvitation(userId, SendInvitationCallback);
		}
		
		void SendInvitationCallback(NimbleBridge_Error response)
		{
			if (!NimbleErrorUtilities.IsSuccess(response))
			{
				// The reason is matched by substring against texts held in config, and the
				// already-friend check runs before the invitee-is-self check.
				if (response.GetReason().Contains(IxlaRiaConfig.Get(GeneralConfigKey.NimbleErrorReasonInviteeAlreadyFriend)))
				{
					OnAlreadyFriend();
				}
				else if (response.GetReason().Contains(IxlaRiaConfig.Get(GeneralConfigKey.NimbleErrorReasonInviteeIsSelf)))
				{
					OnFriendIsSelf();
				}
				else
				{
					OnAddFriendInvalid();
				}
			}
			else
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
			}
		}
		
		/// <summary>
		/// Used both when Nexus is not ready and for unrecognized invitation errors, so both cases
		/// report FailNimbleNotReady.
		/// </summary>
		void OnAddFriendInvalid()
		{
			NimbleCommandDelegate.Invoke(NimbleCommandStatus.FailNimbleNotReady);
		}
		
		void OnAlreadyFriend()
		{
			NimbleCommandDelegate.Invoke(NimbleCommandStatus.FailInviteeAlreadyFriend);
		}
		
		void OnFriendIsSelf()
		{
			NimbleCommandDelegate.Invoke(NimbleCommandStatus.FailInviteeIsSelf);
		}
		
		void OnGetPersonaByNameInvalid()
		{
			NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
		}
	}
}
