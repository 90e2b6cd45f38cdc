/*
 * Builds a set-stat animation from this action's own TargetId field, not from the inherited
 * TargetIds list. It carries the stat type, the value and the buff amount.
 */
using FullSerializer;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
	public class SetStatEventAction : VisualEffectEventAction
	{
		public int TargetId;
		public CardStat StatType;
		public int Value;
		public int Buff;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var animation = AnimationFactory.CreateEffectAnimation<SetStatEffectAnimation>();
			animation.TargetId = TargetId;
			animation.StatType = StatType;
			animation.Value = Value;
			animation.Buff = Buff;
			return animation;
		}
	}
}
