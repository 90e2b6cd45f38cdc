/*
 * Enums for projectile targeting and origin, plus a source for how long a projectile flies.
 */
using System;

namespace BravoNor.Game
{
    public enum ProjectileType
    { 
        Normal,
        Random
    }

	public enum ProjectileOriginType
	{
		Static,
		Hero
	}

	public interface ProjectileVisualFactory
	{
		float GetFlyingTime();
	}
}
