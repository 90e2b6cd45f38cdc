/*
 * Builds a shuffle-gravestone animation for the first target card view, moving it from OldLaneId
 * into the inherited LaneId at OrderInLane.
 */
namespace BravoNor.Game
{
	public class ShuffleGravestoneEventAction : VisualEffectEventAction
	{
		public int OrderInLane;
		public int OldLaneId;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var target = EntityViewMapper.GetViewObject<CardView>(TargetIds[0]);

			var animation = AnimationFactory.CreateEffectAnimation<ShuffleGravestoneAnimation>();
			animation.SetData(target, LaneId, OldLaneId, OrderInLane);
			return animation;
		}
	}
}
