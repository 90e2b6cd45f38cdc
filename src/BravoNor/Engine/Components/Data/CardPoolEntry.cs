/*
 * A pooled record that pairs a card Guid with an entity id, where -1 marks either one as unset.
 */
using System;
namespace BravoNor.Engine.Components.Data
{
	public class CardPoolEntry : Poolable
	{
		/// <summary>
		/// One instance shared by every caller, so a write to its fields is seen everywhere it is
		/// used.
		/// </summary>
		public static readonly CardPoolEntry NullInstance = new CardPoolEntry();
		public int Guid = -1;
		public int EntityId = -1;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			Guid = -1;
			EntityId = -1;
		}
	}
}
