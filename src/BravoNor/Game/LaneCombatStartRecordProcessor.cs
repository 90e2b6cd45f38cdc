using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	/// <summary>
	/// In turn with the animations before it, tells the board that the fight in a lane has
	/// started.
	/// </summary>
	public class LaneCombatStartRecordProcessor
	{
		[Inject]
		public LaneCombatStartSignal LaneCombatStartSignal { private get; set; }

		[Inject]
		public EffectAnimationQueue EffectAnimationQueue { private get; set; }

		[Inject]
		public EffectAnimationFactory EffectAnimationFactory { private get; set; }

		public virtual void ProcessRecord(LaneCombatStartRecord record)
		{
			int laneId = record.LaneId;
			var animation = EffectAnimationFactory.CreateEffectAnimation<LaneCombatStartEffectAnimation>();
			animation.LaneId = laneId;
			animation.Action = () => LaneCombatStartSignal.Dispatch(laneId);
			EffectAnimationQueue.AddAnimation(animation);
		}
	}
}
