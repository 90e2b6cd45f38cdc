/*
 * Serializable effect filter: an effect matches when the value stored under DataKey in its data
 * compares true against ComparisonValue under Operator. The lookup passes 0 as the fallback, and
 * the effect's value is the left operand.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Utilities
{
    [Serializable]
    public class EffectDataComparer : EffectComparer
    {
        public EffectValue DataKey;
        public StatComparisonOperator Operator;
        public int ComparisonValue;
        
        public bool Matches(Effect effect)
        {
            return Matches(effect.Data);
        }
        
        private bool Matches(EffectData data)
        {
            var associatedValue = data.GetValue(DataKey, 0);
            return StatComparisonEvaluator.CompareValue(associatedValue, ComparisonValue, Operator);
        }        
    }
}
