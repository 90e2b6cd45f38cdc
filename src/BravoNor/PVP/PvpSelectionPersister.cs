using System;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.PVP
{
	/// <summary>
	/// Moves PvP mode and faction between memory (PvpModel.Mode and
	/// Config.PlayerSelectionData.Faction) and the local data store. The Persist methods change
	/// only memory. SaveSelections writes memory into local data and persists it, and
	/// LoadSelections copies local data back into memory.
	/// </summary>
	public class PvpSelectionPersister
	{
		[Inject]
		public PvpModel PvpModel { private get; set; }

		[Inject]
		public GameConfig Config { private get; set; }

		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		[Inject]
		public PvpSelectionInitializer PvpSelectionInitializer { private get; set; }

		public virtual void LoadSelections()
		{
			var data = LocalDataProvider.GetLocalData();

            // if the mode is unset, then this is the first case after hitting "Play"
            if (data.PvpMode == PvpMode.None)
            {
				this.PvpSelectionInitializer.SetAndPersistInitialPvpSelections();
			}

			PvpModel.Mode = data.PvpMode;
			Config.PlayerSelectionData.Faction = data.PvpFaction;
		}

		public virtual void SaveSelections()
		{
			var data = LocalDataProvider.GetLocalData();

			data.PvpMode = PvpModel.Mode;
			data.PvpFaction = Config.PlayerSelectionData.Faction;

			LocalDataProvider.PersistLocalData();
		}

        /// <summary>
        /// Both values go back to None, so the next LoadSelections runs the initializer again.
        /// </summary>
        public virtual void ResetSelections()
        {
			var data = LocalDataProvider.GetLocalData();

			data.PvpMode = PvpMode.None;
			data.PvpFaction = FactionType.None;

			LocalDataProvider.PersistLocalData();
		}

		/// <summary>
		/// Enum.Parse is case-sensitive and throws ArgumentException for a name it does not know.
		/// Nothing is saved until SaveSelections runs.
		/// </summary>
		public void PersistMode(string modeString)
		{
			var mode = (PvpMode) Enum.Parse(typeof(PvpMode), modeString);
			PvpModel.Mode = mode;
		}

		public virtual PvpMode GetMode()
		{
			return PvpModel.Mode;
		}

		public void PersistFaction(string factionString)
		{
			var faction = (FactionType) Enum.Parse(typeof(FactionType), factionString);
			Config.PlayerSelectionData.Faction = faction;
		}

		public virtual FactionType GetFaction()
		{
			return Config.PlayerSelectionData.Faction;
		}

		/// <summary>
		/// None is also the value the initializer stores when players must choose a faction
		/// themselves.
		/// </summary>
		public bool HasSelectedFaction()
		{
			return Config.PlayerSelectionData.Faction != FactionType.None;
		}
	}
}
