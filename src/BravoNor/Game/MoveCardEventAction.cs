/*
 * Looks up the first target as a card target and has it animate a move from OldLaneId to
 * TargetLaneId at OrderInNewLane.
 */
namespace BravoNor.Game
{
	public class MoveCardEventAction : VisualEffectEventAction
	{
		public int TargetLaneId;
		public int OldLaneId;
		public int OrderInNewLane;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var target = EntityViewMapper.GetViewObject<CardTarget>(TargetIds[0]);
			return target.CreateMoveCardAnimation(AnimationFactory, TargetLaneId, OldLaneId, OrderInNewLane);
		}
	}
}
