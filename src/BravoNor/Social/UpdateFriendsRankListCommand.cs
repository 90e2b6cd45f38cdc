/*
 * Declares the friends-rank signals and a command that asks IFriendsRankService to sync ranks for
 * the persona ids of the player's friends.
 */
namespace BravoNor.Social {

	using System.Collections.Generic;
	using strange.extensions.signal.impl;
	using strange.extensions.command.impl;
	
	public class UpdateFriendsRankListSignal : Signal {}
	
	public class OnUpdateFriendsRankListCompleteSignal : Signal {}
	
	public class UpdateFriendsRankListCommand : Command {
		[Inject] 
		public IFriendsRankService RankService { private get; set; }
		
		[Inject] 
		public SocialService SocialService { private get; set; }
		
		public override void Execute() {
			
			// Count is read straight away, so GetFriendsPersonaIds must return a list rather than
			// null.
			List<string> personaIds = this.SocialService.GetFriendsPersonaIds();
			
			// We don't need to update since we don't have any friends anyway...
			
			if (personaIds.Count == 0) {
				return;
			}
			
			RankService.Sync(personaIds);
		}
	}
}
