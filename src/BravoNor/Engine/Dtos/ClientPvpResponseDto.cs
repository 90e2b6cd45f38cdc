/*
 * Carries a server reply to a PVP client: a status string, an optional reason, and optional game
 * payloads (entity model, PVP config and RNG seed data). The class is excluded from code coverage
 * and holds no logic.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public class ClientPvpResponseDto
    {
        public const string Success = "success";
        public const string Failed = "failed";
        public const string WaitingForPlayer = "waiting_for_player";
        public const string AccessDenied = "access_denied";
		/// <summary>
		/// PlayerNotFound and PlayerNotJoined hold the same string, so a received status cannot
		/// tell them apart.
		/// </summary>
		public const string PlayerNotFound = "player_not_joined";
		public const string GameNotFound = "game_not_found";
		public const string ActionMissing = "action_missing";
		public const string Joined = "joined";
		public const string CreateReady = "create_ready";
		public const string PlayerNotJoined = "player_not_joined";

        public string status { get; set; }
        public string reason { get; set; }
		
		public EntityModel EntityModel { get; set; }
		public PvpConfig PvpConfig { get; set; }
		public RngSeedData RngSeedData { get; set; }
    }
}
