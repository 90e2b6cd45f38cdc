/*
 * Static helpers that load the hero icon config asset through the given ResourceLoader on first
 * use and keep it in a static field that both methods share. Each method then reads either the
 * create-deck icon or one hero's icon from that asset.
 */
using UnityEngine;

namespace BravoNor.HeroSelect
{
	public abstract class HeroResourceLoader
	{
		private const string ICON_PATH = "Prefabs/Heroes/SmallIcon/HeroIconResourceConfig";

		private static HeroIconResourceConfig Config;

		public static Sprite LoadSmallIconSpriteForCreateDeck(ResourceLoader resourceLoader)
		{
			Config = (Config ?? resourceLoader.LoadResource<HeroIconResourceConfig>("Prefabs/Heroes/SmallIcon/HeroIconResourceConfig"));
			return Config.GetCreateDeckIcon();
		}

		public static Sprite LoadSmallIconSpriteForHero(ResourceLoader resourceLoader, string heroId)
		{
			Config = (Config ?? resourceLoader.LoadResource<HeroIconResourceConfig>("Prefabs/Heroes/SmallIcon/HeroIconResourceConfig"));
			return Config[heroId];
		}
	}
}
