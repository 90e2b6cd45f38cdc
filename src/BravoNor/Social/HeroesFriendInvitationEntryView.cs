/*
 * Holds the invitation entry whose persona id is read and the profile view that shows its rank.
 */
namespace BravoNor.Social
{
	using BravoNor.PVP;
	using UnityEngine;
	using UnityEngine.UI;
	using strange.extensions.mediation.impl;

	public class HeroesFriendInvitationEntryView : View
	{
		public IxlaRia.FriendInvitationEntryView FriendInvitationEntryView;
		public PvpProfileInstantiatingView PlayerProfileView;
	}
}
