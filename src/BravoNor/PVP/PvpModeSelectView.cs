/*
 * Turns the PvP mode-select screen's UI events into mode, faction and play signals for its
 * mediator. It also fans the mediator's updates for mode, faction, play-button state and rank data
 * out to the child views. Choices travel as strings, and PvpSelectionPersister turns them back
 * into enums.
 */
using BravoNor.Engine;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;

namespace BravoNor.PVP
{
	public class PvpModeSelectView : View
	{
		public PvpModeNavigationView NavigationView;
		public PvpModeView CasualView;
		public PvpModeView RankedView;
		public PvpRankWidgetView RankWidget;
		public PvpFactionSelectView FactionSelectView;

		/// <summary>
		/// The strings are parsed with Enum.Parse, so they must match PvpMode and FactionType
		/// member names exactly.
		/// </summary>
		public readonly Signal<string> ModeSelectedSignal = new Signal<string>();
		public readonly Signal<string> FactionSelectedSignal = new Signal<string>();
		public readonly Signal PlayPressedSignal = new Signal();

		public void SendSelectModeNotification(string mode)
		{
			ModeSelectedSignal.Dispatch(mode);
		}

		public void SendSelectFactionNotification(string factionString)
		{
			FactionSelectedSignal.Dispatch(factionString);
		}

		public void SendPlayNotification()
		{
			PlayPressedSignal.Dispatch();
		}

		/// <summary>
		/// Every child view gets the same mode, and each decides for itself whether it counts as
		/// selected.
		/// </summary>
		public void SetMode(PvpMode mode)
		{
			NavigationView.SetMode(mode);
			CasualView.SetMode(mode);
			RankedView.SetMode(mode);
			FactionSelectView.SetMode(mode);
		}

		/// <summary>
		/// Only Plants and Zombies reach the faction view; any other value, such as
		/// FactionType.None, leaves it as it was.
		/// </summary>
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

		/// <summary>
		/// Both mode panels get the same state, so play is enabled or disabled for casual and
		/// ranked together.
		/// </summary>
		public void SetIsPlayEnabled(bool isEnabled)
		{
			CasualView.SetIsPlayEnabled(isEnabled);
			RankedView.SetIsPlayEnabled(isEnabled);
		}

		public void SetRankData(PvpRankViewDataProvider dataProvider)
		{
			RankWidget.SetData(dataProvider.GetCurrentProfileData());
		}

		/// <summary>
		/// Both this method and TransitionToNextState only play the faction view's animation.
		/// </summary>
		public void ShowDefaultState()
		{
			TransitionToNextState();
		}

		public void TransitionToNextState()
		{
			FactionSelectView.Play();
		}
	}
}
