/*
 * Pairs an effect tag type with an entity id.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public struct EffectTagData
	{
		public EffectTagType TagType;

		public int EntityId;
	}
}
