/*
 * Fake ad availability that tracks a settable count of available ads. Opening an ad lowers the
 * count, and VideoAdAvailabilityChangedSignal is dispatched only when availability crosses between
 * none and some.
 */
using UnityEngine;

namespace BravoNor.Supersonic
{
    public class FakeAdAvailabilityProvider : IAdAvailabilityProvider
    {
        public int AvailableAdCount
        {
            get;
            private set;
        }

        [Inject]
        public VideoAdOpenedSignal VideoAdOpenedSignal
        {
            private get;
            set;
        }

        [Inject]
        public VideoAdAvailabilityChangedSignal VideoAdAvailabilityChangedSignal
        {
            private get;
            set;
        }

        [PostConstruct]
        public void Init()
        {
            // The signal's payload is ignored; every opened ad counts the same.
            VideoAdOpenedSignal.AddListener(Signal => OnVideoAdOpened());
        }

        private void OnVideoAdOpened()
        {
            // From 1 the count drops to 0 and availability is reported false; from 0 it computes
            // -1 and is clamped back to 0 with no dispatch.
            int nextAdCount = AvailableAdCount - 1;
            AvailableAdCount = Mathf.Max(0, nextAdCount);

            if (nextAdCount == 0)
            {
                VideoAdAvailabilityChangedSignal.Dispatch(false);
            }
        }

        public bool IsVideoAdFulfillmentAvailable()
        {
            return AvailableAdCount > 0;
        }

        public bool IsDailyCapReached(string placementName)
        {
            // The fake never reports a daily cap for any placement.
            return false;
        }

        public void SetFakeAdFulfillmentAmount(int availableAdsCount)
        {
            int previousFulfillmentCount = AvailableAdCount;
            AvailableAdCount = availableAdsCount;

            // Only transitions are reported: going from 0 to 3 dispatches true and going from 3 to
            // 0 dispatches false, while going from 2 to 5 dispatches nothing.
            if (previousFulfillmentCount == 0 && availableAdsCount > 0)
            {
                VideoAdAvailabilityChangedSignal.Dispatch(true);
            }
            else if (previousFulfillmentCount > 0 && availableAdsCount == 0)
            {
                VideoAdAvailabilityChangedSignal.Dispatch(false);
            }
        }
    }
}
