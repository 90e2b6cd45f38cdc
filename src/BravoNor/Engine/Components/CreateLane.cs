/*
 * Stores the turn, index, lane type and asset id used to create a lane, with a pool reset and a
 * field-by-field copy.
 */
using System;
namespace BravoNor.Engine.Components
{
	public class CreateLane : Component, Poolable, DeepCopyable
	{
		public int TurnNumber;
		public int LaneIndex;
		public LaneType LaneType;
		public string AssetId;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			TurnNumber = 0;
			LaneIndex = 0;
			LaneType = LaneType.Highground;
			// Reset sets an empty string rather than null, so a returned instance holds an empty
			// AssetId.
			AssetId = String.Empty;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			TurnNumber = ((CreateLane)source).TurnNumber;
			LaneIndex = ((CreateLane)source).LaneIndex;
			LaneType = ((CreateLane)source).LaneType;
			AssetId = ((CreateLane)source).AssetId;
		}
	}
}
