using System;
using System.Linq;
namespace BravoNor.Engine.Components
{
	/// <summary>
	/// This component is on entities that force the client to draw a specific superpower from the pool on a specific turn.
	/// Most Blocks will have a turn number and a faction type. These will NOT guarantee that the superpower drawn is
	/// npt up against the current block arrangement.
	///
	/// Sometimes, the forced superblocks will specify the card IDs that need to appear. In that case, the ID will not be
	/// from the bank of superpowers, but from the actual deck, so the client will need to iterate over their deck to pull
	/// the correct cards.
	/// </summary>
	public class ForcedSuperblock : Component, Poolable, DeepCopyable
	{
		/// <summary>
		/// INVALID_ID here means no turn has been set.
		/// </summary>
		public int TurnNumber = VirtualEntityIds.INVALID_ID;
		public Type FactionType; 
		public int CardToDrawId = VirtualEntityIds.INVALID_ID;


		/// <summary>
		/// Returns the card id the block asks for, or INVALID_ID when none is given or the id fails
		/// Card.ValidId; the caller must then pick from the pool.
		/// </summary>
		public static int FindForcedSuperpowerToDraw(Entity forcedBlockEntity)
		{
			// Throws if the entity has no ForcedSuperblock component.
			ForcedSuperblock data = forcedBlockEntity.GetComponent<ForcedSuperblock>();

			int idToRetrieve = VirtualEntityIds.INVALID_ID;

			//If the ForcedSuperblock has a specific card it's looking for, return that ID, if it's valid
			if (Card.ValidId(data.CardToDrawId))
			{
				idToRetrieve = data.CardToDrawId;
			}

			return idToRetrieve;
		}

		/// <summary>
		/// FactionType is not cleared, so a pooled instance keeps its last faction until it is set
		/// again.
		/// </summary>
		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			TurnNumber = VirtualEntityIds.INVALID_ID;
			CardToDrawId = VirtualEntityIds.INVALID_ID;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			TurnNumber = ((ForcedSuperblock)source).TurnNumber;
			FactionType = ((ForcedSuperblock)source).FactionType;
			CardToDrawId = ((ForcedSuperblock)source).CardToDrawId;
		}
	}
}
