/*
 * Holds the data for one hero reward choice: the hero ids offered and completion details. The
 * static pairs are alternative offers, and the builder picks one pair depending on which hero the
 * player already owns.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.HeroReward
{
    public class HeroRewardChoiceConfig
    {
        public string NextScreenName;
        public List<string> HeroIds;
        public string SelectedHeroId;
        public bool IsFTUE;
        public UserTag CompletionTag;

        public static string[] EarnablePlantHeroExclusivePair1 = new []{"Chomper", "Sunflower"};
        public static string[] EarnablePlantHeroExclusivePair2 = new []{"WallKnight", "Spudow"};
        public static string[] EarnableZombieHeroExclusivePair1 = new []{"Cyborg", "Gargantuar"};
        public static string[] EarnableZombieHeroExclusivePair2 = new []{"Disco", "Impfinity"};
    }
}
