using BravoNor.Engine;
using BravoNor.Engine.Components;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    /// <summary>
    /// Binds every lane entity to the scene's lane view with the same combat order index, gives
    /// the view the lane's id and terrain, and maps a lane controller for it by the lane's id.
    /// </summary>
    public class LaneDataAssigner
    {
        [Inject]
        public LaneViewFinder LaneViewFinder { private get; set; }
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public IInjectionBinder Binder { private get; set; }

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
                        var controller = Binder.GetInstance<LaneViewController>();
                        controller.SetView(laneView);
                        ViewMap.AddViewObject(lane.Id, controller);
                        break;
                    }
                }
            }
            Instances.Return(laneViews);
        }
    }
}
