/*
 * Reads the condition's named value from the context's EffectData and compares it, on the left,
 * with ValueAmount using the condition's operator. Any condition that is not an
 * EffectValueCondition makes the cast throw.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems.Utilities
{
	public class EffectValueConditionEvaluator : ConditionEvaluator
	{
		public bool Evaluate (Condition condition, Entity effectEntity, EntityQueryContext context)
		{
			EffectValueCondition failCondition = (EffectValueCondition) condition;
			int actualValue = context.EffectData.GetValue(failCondition.EffectValue);
			int expectedValue = failCondition.ValueAmount;
			StatComparisonOperator comparisonOperator = failCondition.ComparisonOperator;
			return StatComparisonEvaluator.CompareValue(actualValue, expectedValue, comparisonOperator);
		}
	}
}
