/*
 * Handles a lane-creation record in two steps. It first binds the matching scene lane view to the
 * new lane entity, then queues a CreateLaneAnimation carrying the lane id and the record's asset
 * id. Binding compares the lane entity's combat order index with each lane view found in the
 * scene. The first match receives the lane id, gets a fresh LaneViewController from the binder and
 * is registered in the view map under that id.
 */
namespace BravoNor.Game
{
    using Core.Utilities;
    using Engine;
    using Engine.Components;

    public class CreateLaneRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }
        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }
        [Inject]
        public LaneViewFinder LaneViewFinder { private get; set; }
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }
        [Inject]
        public EntityModel Model{ private get; set; } 
        [Inject]
        public InstanceManager Instances { private get; set; } 
        [Inject]
        public strange.extensions.injector.api.IInjectionBinder Binder { private get; set; } 

        public void ProcessRecord(Record record)
        {
            int laneId = record.GetEntityId(RecordKey.LaneId);
            string assetId = record.GetValue(RecordKey.AssetId, string.Empty);
            // Binding runs before the animation is queued, so the lane controller is already in
            // the view map when animations such as CreateCardAnimation look it up by lane id.
            AssignLaneViewData(laneId);
            CreateAnimation(laneId, assetId);
        }

        void CreateAnimation(int laneId, string assetId)
        {
            CreateLaneAnimation animation = AnimationFactory.CreateEffectAnimation<CreateLaneAnimation>();

            animation.LaneId = laneId;
            animation.AssetId = assetId;            
            AnimationQueue.AddAnimation(animation);
        }
        
        void AssignLaneViewData(int laneId)
        {
            var lane = Model.GetEntityById(laneId);
            int orderIndex = LaneUtils.GetCombatOrderIndex(lane);

            var laneViewObjects = LaneViewFinder.FindLaneViews();
            foreach (LaneView laneView in laneViewObjects)
            {
                if (laneView.GetCombatOrderIndex() == orderIndex)
                {
                    laneView.SetLaneId(lane.Id);
                    var laneViewController = Binder.GetInstance<LaneViewController>();
                    laneViewController.SetView(laneView);
                    ViewMap.AddViewObject(lane.Id, laneViewController);
                    // Stops at the first view with a matching index. If no view matches, no
                    // controller is registered for the lane.
                    break;
                }
            }
            // The list from FindLaneViews goes back to the instance pool once the loop is done.
            Instances.Return(laneViewObjects);
        }
    }
}
