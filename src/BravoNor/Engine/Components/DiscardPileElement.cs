namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Put on a card entity to record which discard pile it sits in.
	/// </summary>
	public class DiscardPileElement : Component, Poolable, DeepCopyable
	{
		/// <summary>
		/// The DiscardPile entity that the Card entity belongs to.
		/// </summary>
		public int DiscardPileId = VirtualEntityIds.INVALID_ID;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			DiscardPileId = VirtualEntityIds.INVALID_ID;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			DiscardPileId = ((DiscardPileElement)source).DiscardPileId;
		}
	}
}
