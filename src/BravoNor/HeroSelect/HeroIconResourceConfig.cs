/*
 * Asset that maps hero ids to small icon sprites and also holds the create-deck icon. The id
 * dictionary is built once, from the serialized list, on the first indexer access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.HeroSelect
{
	public class HeroIconResourceConfig : ScriptableObject
	{
		[Serializable]
		public class IconPaths
		{
			public string Id;

			public Sprite HeroIcon;
		}

		public List<IconPaths> Icons;

		public Sprite CreateDeckIcon;

		private Dictionary<string, Sprite> SpriteMap;

		public Sprite this[string id]
		{
			get
			{
				if (SpriteMap == null)
				{
					SpriteMap = new Dictionary<string, Sprite>();
					for (int i = 0; i < Icons.Count; i++)
					{
						IconPaths iconPaths = Icons[i];
						// If an id appears more than once, the first entry wins. An id that is not
						// present makes the indexer throw KeyNotFoundException.
						if (!SpriteMap.ContainsKey(iconPaths.Id))
						{
							SpriteMap.Add(iconPaths.Id, iconPaths.HeroIcon);
						}
					}
				}
				return SpriteMap[id];
			}
		}

		public Sprite GetCreateDeckIcon()
		{
			return CreateDeckIcon;
		}
	}
}
