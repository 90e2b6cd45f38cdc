using System.Collections.Generic;

namespace BravoNor.ScheduledEvents
{
    public static class ScheduledEventRewardThresholdUtilities
    {
        /// <summary>
        /// Returns the index of the first threshold above value, but never more than the last
        /// index. With {100,250,500}: 0 gives 0, 100 gives 1, and 600 gives 2.
        /// </summary>
        public static int GetNextRewardThresholdIndex(int[] thresholds, int value)
        {
            int result = 0;
            for (; result < thresholds.Length - 1; result++)
            {
                int threshold = thresholds[result];
                if (value < threshold)
                {
                    break;
                }
            }

            return result;
        }
		
		/// <summary>
		/// Index of the first threshold above the points; -1 once every threshold is reached. With
		/// {100,250}: 100 gives 1, and 300 gives -1.
		/// </summary>
		public static int GetCurrentThresholdIndex(int pointsEarnedSoFar, List<int> thresholds)
        {
            for (int i = 0; i < thresholds.Count; i++)
            {
                if (thresholds[i] > pointsEarnedSoFar)
                {
                    return i;
                }
            }
            
            return -1;
        }

        /// <summary>
        /// Thresholds must be ascending. With {100,250,500}: 260 gives 2, and 50 gives 0.
        /// </summary>
        public static int GetCountOfCompletedThresholds(int pointsEarnedSoFar, List<int> thresholds)
        {
            for (int i = thresholds.Count-1; i >= 0; i--)
            {
                if (pointsEarnedSoFar >= thresholds[i])
                {
                    return i + 1;
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Gets the amount of progress points you've already earned towards the next reward card, as well as
        /// the total number of progress points you'll need to earn to get the next reward card,
        /// given a certain total number of progress points earned so far for an entire scheduled event.
        /// </summary>
        public static void GetProgressTowardsNextRewardCard(int[] thresholds, int value, out int pointsEarnedTowardsThisCard, out int totalPointsToEarnThisCard)
        {
            // With {100,250,500} and 180 points: 80 earned toward a goal of 150. Past the last
            // threshold the earned value can exceed the goal.
            pointsEarnedTowardsThisCard = GetOffsetFromPreviousThreshold(thresholds, value);
            int index = GetNextRewardThresholdIndex(thresholds, value);
            int previousThreshold = (index == 0) ? 0 : thresholds[index - 1];
            totalPointsToEarnThisCard = thresholds[index] - previousThreshold;
        }

        private static int GetOffsetFromPreviousThreshold(int[] thresholds, int value)
        {
            int rewardThresholdIndex = GetNextRewardThresholdIndex(thresholds, value);
            if (rewardThresholdIndex == 0)
            {
                return value;
            }
            int previousThreshold = thresholds[rewardThresholdIndex-1];
            return value - previousThreshold;
            
        }
    }
}
