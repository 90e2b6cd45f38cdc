/*
 * Checks the entity that an effect refers to. IsMet turns the effect into a query context, asks
 * the ContextEntityProvider for the entity, then runs two evaluators in order: the query evaluator
 * and then the ownership evaluator. AddConstraintData hands each data item to both evaluators, and
 * each keeps only the types it handles.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
namespace BravoNor.Quests.QuestConstraints
{
	public class EntityConstraint : QuestConstraint
	{
		private readonly ContextEntityProvider EntityGetter;
		
		private readonly InstanceManager Instances;
		
		private readonly List<EntityConstraintEvaluator> Evaluators;
		
		public EntityConstraint(ContextEntityProvider entityGetter, InstanceManager instances, GameModel gameModel)
		{
			EntityGetter = entityGetter;
			Instances = instances;
			Evaluators = new List<EntityConstraintEvaluator>();
			Evaluators.Add(new EntityQueryEvaluator());
			Evaluators.Add(new EntityGameModelEvaluator(gameModel));
		}
		
		public override void AddConstraintData(QuestConstraintData data)
		{
			foreach (EntityConstraintEvaluator entityConstraintEvaluator in Evaluators)
			{
				entityConstraintEvaluator.HandleConstraintData(data);
			}
		}
		
		public override bool IsMet(Effect effect)
		{
			EntityQueryContext entityQueryContext = effect.ToEntityQueryContext(Instances);
			Entity entity = EntityGetter.GetEntity(entityQueryContext);
			// No entity means the constraint fails before any evaluator runs.
			bool flag = !(null == entity);
			if (flag)
			{
				foreach (EntityConstraintEvaluator entityConstraintEvaluator in Evaluators)
				{
					// The && stops calling evaluators after the first mismatch.
					flag = flag && entityConstraintEvaluator.EntityMatches(entity, entityQueryContext);
				}
			}
			return flag;
		}
	}
}
