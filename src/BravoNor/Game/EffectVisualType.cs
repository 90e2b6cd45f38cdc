/*
 * Visual style for an effect: Floater (the default, 0) or Prefab.
 */
namespace BravoNor.Game
{
	public enum EffectVisualType
	{
		Floater,
		Prefab
	}
}
