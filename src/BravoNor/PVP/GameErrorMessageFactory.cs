/*
 * Turns a GameError into a localized message in two steps. GetMessageKey maps the error code to
 * one of the keys declared here, and GetMessage passes that key to the localizer. Both methods are
 * virtual.
 */
using BravoNor.Core.Utilities;
using BravoNor.Utilities;

namespace BravoNor.PVP
{
    public class GameErrorMessageFactory
    {
        /// <summary>
        /// These strings are localization keys handed to the localizer, not display text.
        /// </summary>
        public const string MATCHMAKING_NETWORK_ERROR_KEY = "Matchmaking_Network_Error";
        public const string MATCHMAKING_SERVER_ERROR_KEY = "Matchmaking_Server_Error";
        public const string GAME_INIT_NETWORK_ERROR_KEY = "Game_Init_Network_Error";
        public const string GAME_INIT_SERVER_ERROR_KEY = "Game_Init_Server_Error";
        public const string PVP_SERVER_ERROR_KEY = "Pvp_Server_Error";
        public const string PVP_NETWORK_ERROR_KEY = "Pvp_Network_Error";
        public const string DEFAULT_ERROR_KEY = "Default_Error";

        [Inject]
        public LocalizationMapper Localizer { private get; set; }

        public virtual string GetMessage(GameError error)
        {
            string key = GetMessageKey(error);
            return Localizer.TranslateString(key);
        }

        /// <summary>
        /// Checks five codes in turn, and any other code falls back to the PvP server error key.
        /// Example: CLIENT_GAME_INIT_NETWORK_ERROR yields Game_Init_Network_Error, while an
        /// unlisted code yields Pvp_Server_Error.
        /// </summary>
        public virtual string GetMessageKey(GameError error)
        {
            if (error.ErrorCode == GameErrorCode.CLIENT_MATCHMAKING_GET_QUEUE_TICKET_ERROR)
            {
                return MATCHMAKING_SERVER_ERROR_KEY;
            }

            if (error.ErrorCode == GameErrorCode.CLIENT_MATCHMAKING_NETWORK_ERROR)
            {
                return MATCHMAKING_NETWORK_ERROR_KEY;
            }

            if (error.ErrorCode == GameErrorCode.CLIENT_GAME_INIT_ERROR)
            {
                return GAME_INIT_SERVER_ERROR_KEY;
            }

            if (error.ErrorCode == GameErrorCode.CLIENT_GAME_INIT_NETWORK_ERROR)
            {
                return GAME_INIT_NETWORK_ERROR_KEY;
            }

            if (error.ErrorCode == GameErrorCode.CLIENT_PVP_NETWORK_ERROR)
            {
                return PVP_NETWORK_ERROR_KEY;
            }

            return PVP_SERVER_ERROR_KEY;
        }
    }
}
