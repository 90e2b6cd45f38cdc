/*
 * Groups references to the progress bar, boost icon and reward views for a reward screen.
 */
using UnityEngine;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventRewardScreenView : MonoBehaviour
    {
        public ScheduledEventBarView ProgressBarView;
        public ScheduledEventBoostIconView BoostIconView;
        public ScheduledEventRewardView ScheduledEventRewardView;
    }
}
