/*
 * Builds a tooltip that lists a label for each of four tracked components the entity has, joined
 * by commas. For example, an entity that has only Health gives "Fighter". An entity with none of
 * them, or an id that finds no entity, gives an empty string.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using System;
using System.Collections.Generic;

namespace BravoNor.Game
{
	public class CardAbilityToToolTipMapper
    {
		private readonly Dictionary<Type, String> Descriptions = new Dictionary<Type, string>
		{
			{ typeof(Burst), "Burst" },
			{ typeof(Health), "Fighter" },
			{ typeof(Aquatic), "Aquatic" },
			{ typeof(FaceDown), "Tomb Stone" }
		};

		public CardAbilityToToolTipMapper()
		{
			
		}

		[Inject]
		public EntityModel EntityModel { private get; set; }

		public String GetToolTip(int entityId)
		{
			Entity entity = EntityModel.GetEntityById(entityId);
			
			String description = string.Empty;

			if (null != entity) {
				foreach (Type type in Descriptions.Keys) {
					if (entity.HasComponent(type)) {
						// The separator goes only between labels, never before the first one.
						if (description != string.Empty)
						{
							description += ", ";
						}
						description += Descriptions[type];
					}
				}
			}

			return description;
		}
    }
}
