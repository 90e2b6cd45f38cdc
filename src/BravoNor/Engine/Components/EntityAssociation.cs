/*
 * Holds a list of entity ids that reset clears and copy refills; EffectEntities and HeraldEntities
 * reuse it as separate component types with the same data.
 */
using System.Collections.Generic;
namespace BravoNor.Engine.Components
{
	public class EntityAssociation : Component, Poolable, DeepCopyable
	{
		public readonly List<int> EntityIds = new List<int>();

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			EntityIds.Clear();
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			EntityIds.Clear();
			EntityIds.AddRange(((EntityAssociation)source).EntityIds);
		}
	}

	public class EffectEntities : EntityAssociation
	{
	}

	public class HeraldEntities : EntityAssociation
	{
	}
}
