/*
 * Thrown by the hero factories when an asset id yields no avatar.
 */
using System;

namespace BravoNor.Game
{
	public class MissingHeroAvatarException : Exception
	{
		public MissingHeroAvatarException(string heroId) : base ("No hero avatar by id: " + heroId) {}
	}
}
