/*
 * Shows the rewarded video for the BattleOfTheDayRetry placement, or logs an error and stops when
 * none is available. This command does not clear the timer;
 * SkipDailyBattleRetryTimerAdEventListener does that when the reward is granted.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Supersonic;
using strange.extensions.signal.impl;

namespace BravoNor.DailyBattle
{
    public class SkipDailyBattleRetryTimerWithAdSignal : Signal { }

    public class SkipDailyBattleRetryTimerWithAdCommand : HeroesCommand
    {
        [Inject]
        public ISupersonicClient SupersonicClient { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            if (!SupersonicClient.IsRewardedVideoAvailable("BattleOfTheDayRetry"))
            {
                ChannelLogger.LogError("ADS", "Attempted to show an ad when ads were not available.");
                return;
            }

            SupersonicClient.ShowRewardedVideo("BattleOfTheDayRetry");
        }
    }
}
