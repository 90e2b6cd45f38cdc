/*
 * No-op client: nothing starts, shows or reacts to pause, and no rewarded video is ever reported
 * available.
 */
namespace BravoNor.Supersonic
{
    public class NullSupersonicClient : ISupersonicClient
    {
        public void Start() { }
        public bool IsRewardedVideoAvailable(string placementName) { return false; }
        public void ShowRewardedVideo(string placementName) { }
        public void HandleApplicationPause() { }
        public void HandleApplicationResume() { }
        public void HandleEnabled() { }
        public void HandleDisabled() { }
        /// <summary>
        /// Each read builds a new placement, so the value is never null and two reads return
        /// different objects.
        /// </summary>
        public SupersonicPlacement LastRequestedPlacement
        {
            get { return new SupersonicPlacement("NullPlacementName", "NullRewardName", -1); }
        }

        public SupersonicPlacement LastRewardedPlacement
        {
            get { return new SupersonicPlacement("NullPlacementName", "NullRewardName", -1); }
        }

        /// <summary>
        /// Returns the requested name with a fixed reward name.
        /// </summary>
        public SupersonicPlacement GetPlacementInfo(string placementName)
        {
            return new SupersonicPlacement(placementName, "NullRewardName", 1);
        }

        public string GetLastRequestedPlacementName()
        {
            // LastRequestedPlacement is never null here, so this check never fires and the result
            // is always NullPlacementName; the same holds for the rewarded variant below.
            if (LastRequestedPlacement == null)
            {
                return null;
            }

            return LastRequestedPlacement.getPlacementName();
        }

        public string GetLastRewardedPlacementName()
        {
            if (LastRewardedPlacement == null)
            {
                return null;
            }

            return LastRewardedPlacement.getPlacementName();
        }
    }
}
