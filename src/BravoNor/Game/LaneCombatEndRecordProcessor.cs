using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	/// <summary>
	/// In turn with the animations before it, tells the board that the fight in a lane has
	/// ended.
	/// </summary>
	public class LaneCombatEndRecordProcessor
	{
		[Inject]
		public LaneCombatEndSignal LaneCombatEndSignal { private get; set; }

		[Inject]
		public EffectAnimationQueue EffectAnimationQueue { private get; set; }

		[Inject]
		public EffectAnimationFactory EffectAnimationFactory { private get; set; }

		public virtual void ProcessRecord(LaneCombatEndRecord record)
		{
			int laneId = record.LaneId;
			var animation = EffectAnimationFactory.CreateEffectAnimation<ExecuteActionEffectAnimation>();
			animation.Action = () => LaneCombatEndSignal.Dispatch(laneId);
			EffectAnimationQueue.AddAnimation(animation);
		}
	}
}
