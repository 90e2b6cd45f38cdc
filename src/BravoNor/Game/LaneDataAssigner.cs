using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    /// <summary>
    /// Binds every lane entity to the scene's lane view with the same combat order index and gives
    /// the view the lane's id and terrain; the lane's controller is mapped by its creation record
    /// (CreateLaneRecordProcessor).
    /// </summary>
    public class LaneDataAssigner
    {
        [Inject]
        public LaneViewFinder LaneViewFinder { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }

        public void AssignLaneData()
        {
            var laneViews = LaneViewFinder.FindLaneViews();
            foreach (Entity lane in Model.GetAllEntities())
            {
                if (lane.GetComponent<Lane>() == null)
                {
                    continue;
                }
                int orderIndex = LaneUtils.GetCombatOrderIndex(lane);
                foreach (LaneView laneView in laneViews)
                {
                    if (laneView.GetCombatOrderIndex() == orderIndex)
                    {
                        laneView.SetLaneId(lane.Id);
                        laneView.SetTerrainType(lane);
                        break;
                    }
                }
            }
            Instances.Return(laneViews);
        }
    }
}
