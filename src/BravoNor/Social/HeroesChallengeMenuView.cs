/*
 * Unity view for the challenge menu. It exposes the child views the mediator drives and a
 * FactionSelectedSignal carrying a faction name. It also maps FactionType values onto the faction
 * select view's buttons.
 */
using IxlaRia;
using BravoNor.Engine;
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.Social
{
	public class HeroesChallengeMenuView : View
	{
		public ChallengeMenuView ChallengeMenuView;
		public PvpProfileInstantiatingView PlayerProfile;
		public PvpProfileInstantiatingView OpponentProfile;
		public PvpFactionSelectView FactionSelectView;

		public readonly Signal<string> FactionSelectedSignal = new Signal<string>();
		public HeroesChallengeMenuView()
		{
		}

		/// <summary>
		/// The mediator parses this string with Enum.Parse, so it must be a FactionType name such
		/// as "Plants".
		/// </summary>
		public void SendSelectFactionNotification(string factionString)
		{
			FactionSelectedSignal.Dispatch(factionString);
		}

		/// <summary>
		/// This only ever disables a button; values other than Plants and Zombies are ignored.
		/// </summary>
		public void SetFactionButtonDisabled(FactionType faction)
		{
			switch (faction)
			{
				case FactionType.Plants:
					FactionSelectView.PlantButton.animator.SetBool(PvpModeSelectAnimatorProperty.IsDisabled.Id, true);
					break;
				case FactionType.Zombies:
					FactionSelectView.ZombieButton.animator.SetBool(PvpModeSelectAnimatorProperty.IsDisabled.Id, true);
					break;
			}
		}

		public void SetFaction(FactionType faction)
		{
			switch (faction)
			{
				case FactionType.Plants:
					FactionSelectView.SelectPlants();
					break;
				case FactionType.Zombies:
					FactionSelectView.SelectZombies();
					break;
			}
		}
    }
}
