/*
 * Picks the mulligan speech bubble text: the plant message key if the local player chose plants,
 * otherwise the zombie key. It returns that key's translation from LocalizationMapper.
 */
using BravoNor.Utilities;

namespace BravoNor.Game
{
    public class MulliganTextDecider
    {
        private const string PLANTS_TEXT_KEY = "MULLIGAN_PLANT_MESSAGE";
        private const string ZOMBIES_TEXT_KEY = "MULLIGAN_ZOMBIE_MESSAGE";
        
        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        public string GetSpeechBubbleText()
        {
            string KeyForSpeechBubble = GameConfig.LocalPlayerChosePlants() ? PLANTS_TEXT_KEY : ZOMBIES_TEXT_KEY;
            return LocalizationMapper.TranslateString(KeyForSpeechBubble);
        }

    }
}
