/*
 * Builds hero reward choice configs, either for the current state or for a given choice, and has a
 * separate call that fixes hero unlock user tags.
 */
using BravoNor.PVE;
using BravoNor.Core.Data;

namespace BravoNor.HeroReward
{
    public interface HeroRewardChoiceConfigBuilder
    {
        HeroRewardChoiceConfig BuildChoiceConfigForCurrentState();
        HeroRewardChoiceConfig Build(HeroRewardChoice heroRewardChoice);
        void FixHeroUnlockUserTags();
    }
}
