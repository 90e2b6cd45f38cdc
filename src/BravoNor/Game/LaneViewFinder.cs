using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Finds the lane views the board scene holds. The list comes from the pool; the caller
    /// returns it when done.
    /// </summary>
    public class LaneViewFinder
    {
        [Inject]
        public InstanceManager Instances { private get; set; }

        public PoolableList<LaneView> FindLaneViews()
        {
            var laneViews = Instances.Acquire<PoolableList<LaneView>>();
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                var laneView = behaviour as LaneView;
                if (laneView != null)
                {
                    laneViews.Add(laneView);
                }
            }
            return laneViews;
        }
    }
}
