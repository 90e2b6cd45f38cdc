/*
 * Holds the friends menu view whose entries the controller mediator re-sorts.
 */
namespace BravoNor.Social
{
	using BravoNor.PVP;
	using UnityEngine;
	using strange.extensions.mediation.impl;

	public class HeroesFriendsMenuControllerView : View
	{
		public IxlaRia.FriendsMenuView                          FriendsMenuView;
	}
}
