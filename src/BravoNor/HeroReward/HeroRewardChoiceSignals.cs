/*
 * Signal types for the hero reward choice flow: unlocked carries a config and a string, complete
 * carries the config, and the rest carry nothing.
 */
using strange.extensions.signal.impl;

namespace BravoNor.HeroReward
{
	public class HeroRewardChoiceUnlockedSignal : Signal<HeroRewardChoiceConfig, string> {}

	public class HeroRewardChoiceCompleteSignal : Signal<HeroRewardChoiceConfig> {}

	public class HeroRewardChoiceLoadedSignal : Signal {}

	public class HeroRewardChoiceStartSignal : Signal {}

	public class HeroRewardChoiceBeginSubresourceLoadSignal : Signal {}
}
