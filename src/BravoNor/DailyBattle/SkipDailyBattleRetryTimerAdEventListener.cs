/*
 * Clears the daily battle retry timer when a granted video ad reward comes from the
 * BattleOfTheDayRetry placement. Init subscribes to the reward signal once, and the flag stops
 * repeated calls from adding a second listener.
 */
using BravoNor.Supersonic;

namespace BravoNor.DailyBattle
{
    public class SkipDailyBattleRetryTimerAdEventListener
    {
        private bool IsInitialized;

        [Inject]
        public VideoAdRewardGrantedSignal VideoAdRewardGrantedSignal { private get; set;}

        [Inject]
        public DailyBattleRetryTimer DailyBattleRetryTimer { private get; set; }

        public virtual void Init()
        {
            if (!IsInitialized)
            {
                VideoAdRewardGrantedSignal.AddListener(OnVideoAdRewardGranted);
                IsInitialized = true;
            }
        }

        private void OnVideoAdRewardGranted(AdEventPayload adEventPayload)
        {
            // Rewards from any other placement are ignored.
            if (adEventPayload.Placement.getPlacementName() != "BattleOfTheDayRetry")
            {
                return;
            }

            DailyBattleRetryTimer.Clear();
        }
    }
}
