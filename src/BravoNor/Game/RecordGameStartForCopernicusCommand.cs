/*
 * Sends the PvP start event by building a Hashtable of match details. These details are the
 * matchmaking ticket, mode, faction, hero, stars, rank, whether the opponent is tracked, and the
 * loaded asset bundle version. The table is passed, along with the sampling key provider, to the
 * Copernicus sender.
 */
using BravoNor.Application;
using BravoNor.Multiplayer.Networking;
using BravoNor.CopernicusEvents;
using System.Collections;
using BravoNor.PVP;
using BravoNor.Multiplayer.Config;
using BravoNor.Common;
using LanroNix.Copernicus;

namespace BravoNor.Game
{
	//send gameplay_pvp_start event to copernicus.
	public class RecordGameStartForCopernicusCommand : HeroesCommand
	{
		private const string MATCHID = "MatchID";
		private const string GAMEMODE = "GameMode";
		private const string SIDE = "Side";
		private const string HERO = "Hero";
		private const string STARSOWNED = "StarsOwned";
		private const string PLAYERRANK = "PlayerRank";
		private const string OPPONENT_IS_TRACKED = "OpponentIsTracked";
		
		[Inject]
		public CopernicusDataMergerAndSender CopernicusClient { private get; set; }
		
		[Inject]
		public PvpModel PvpModel { private get; set; }
		
		[Inject]
		public PvpDataService PvpDataService { private get; set; }
		
		[Inject]
		public AssetBundleInfoProvider AssetBundleInfo { private get; set; }
		
		[Inject]
		public PvpSamplingKeyProvider SamplingKeyProvider { private get; set; }
		
		public override void Execute()
		{
			// The opponent-tracked flag is read before the table is built, so it is captured once
			// at the moment Execute runs.
			bool isOpponentTracked = PvpModel.IsOpponentTracked();
			
			Engine.Dtos.PvpData playerPvpData = PvpDataService.GetPvpData();

			// Mode and faction are stored as their enum names through ToString. The AssetVersion
			// key is a literal instead of one of the constants above.
			var pvpData = new Hashtable {
				{MATCHID, PvpModel.MatchmakingTicket},
				{GAMEMODE, PvpModel.Mode.ToString()},
				{SIDE, PvpModel.PlayerSelectionData.Faction.ToString()},
				{HERO, PvpModel.PlayerSelectionData.HeroId},
				{STARSOWNED, playerPvpData.Stars},
				{PLAYERRANK, playerPvpData.Rank},
				{OPPONENT_IS_TRACKED, isOpponentTracked},				
				{"AssetVersion", AssetBundleInfo.GetLoadedVersion()}
			};
			
			CopernicusClient.Send(CopernicusTables.gameplay_pvp_start, pvpData, SamplingKeyProvider);
		}
	}
}
