/*
 * Measures progress by the sun cost of the effect's target entity, which SunCostCalculator
 * computes from that entity's SunCost component; an unknown target id adds 0.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Quests
{
	public class SunCostIncrement: QuestIncrementGetter
	{
		private readonly EntityModel Model;
		private readonly SunCostCalculator Calculator;

		public SunCostIncrement(EntityModel model)
		{
			Model = model;
			Calculator = new SunCostCalculator();
		}


		public int GetIncrement(Effect effect)
		{ 
			var entity = Model.GetEntityById(effect.TargetId);
			if (entity != null)
			{
				SunCost sunCost = entity.GetComponent<SunCost>();
				return Calculator.CalculateSunCost(sunCost);
			}


			return 0;
		}
	}
}
