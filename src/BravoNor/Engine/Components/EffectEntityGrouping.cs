namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Ties effect entities to the ability group of their source so the group can be found
	/// together.
	/// </summary>
	public class EffectEntityGrouping : Component, Poolable, DeepCopyable
	{
		//put an integer GroupId on the source entity (ie the card entity)
		//then put the same integer GroupId on all effect entities along with this EffectEntityGrouping
		//this will let us roll back all changes/abilities for that source entity if needed
		public int AbilityGroupId = VirtualEntityIds.INVALID_ID;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			// INVALID_ID means the entity belongs to no group.
			AbilityGroupId = VirtualEntityIds.INVALID_ID;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			AbilityGroupId = ((EffectEntityGrouping)source).AbilityGroupId;
		}
	}
}
