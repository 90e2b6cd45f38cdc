/*
 * Clears the Slowed and FaceDown markers that FighterDamageEffectCreator checks before an attack.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    public class MarkerComponentResetter
    {
	    public void Reset(Entity entity)
	    {
		    entity.RemoveComponent<Slowed>();
		    entity.RemoveComponent<FaceDown>();
	    }
    }
}
