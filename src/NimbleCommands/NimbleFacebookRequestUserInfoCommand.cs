/*
 * Requests the logged-in player's Facebook id, name and picture, stores them in IxlaRiaUser's
 * static fields and reports Success. A missing login, an error response or null data reports Fail.
 */
using System.Collections.Generic;
using SimpleJSON;
using IxlaRia;
using strange.extensions.signal.impl;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleFacebookRequestUserInfoSignal : Signal<NimbleCommandDelegate> { }
	
	public class NimbleFacebookRequestUserInfoCommand : NimbleCommand
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

		public override void Execute()
		{
			RequestUserInfo();
		}
		
		public void RequestUserInfo()
		{
			// The login check comes before any request, so no callback runs when the player is not
			// logged in.
			if (NimbleFacebookWrapper.isLoggedIn)
			{
				Dictionary<string, string> args = new Dictionary<string, string>() { { "fields", "id,name,picture" } };
				
				IxlaRiaWrapper.NimbleFacebook.RequestUserInfo(args, FBUserInfoCallback);
			}
			else
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
			}
		}
		
		void FBUserInfoCallback(JSONNode data, NimbleBridge_Error response)
		{
			if (!NimbleErrorUtilities.IsSuccess(response))
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
				return;
			}
			
			if (data != null)
			{
                IxlaRiaUser.StaticPlayerFBName = data["name"].Value;
                // Reads the nested picture.data.url path that the picture field requested above
                // returns.
                IxlaRiaUser.StaticPlayerFBPicUrl = data["picture"]["data"]["url"].Value;
                IxlaRiaUser.StaticPlayerFBId = data["id"].Value;

                NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
			}
			else
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
			}
		}
	}
}
