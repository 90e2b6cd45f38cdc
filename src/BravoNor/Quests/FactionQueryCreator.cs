/*
 * Turns a faction value into an entity query that matches entities by their faction component.
 * CreatEntityQuery chooses between a combined query over the Plants and Zombies components and a
 * single component query, both built fresh on each call.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using System;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;
namespace BravoNor.Quests
{
	public class FactionQueryCreator
	{
		/// <summary>
		/// All becomes a query for Plants or Zombies, and every other faction becomes a single
		/// component query.
		/// </summary>
		public static EntityQuery CreatEntityQuery(FactionType faction)
		{
			EntityQuery result;
			if (faction == FactionType.All)
			{
				EntityQuery entityQuery = FactionQueryCreator.CreateAnyFactionQuery();
				result = entityQuery;
			}
			else
			{
				result = FactionQueryCreator.CreateSpecificFactionQuery(faction);
			}
			return result;
		}
		
		private static EntityQuery CreateAnyFactionQuery()
		{
			// Both faction components go into one composite, so callers receive a single query
			// object for All.
			CompositeAnyQuery compositeAnyQuery = new CompositeAnyQuery();
			compositeAnyQuery.AddQuery(new HasComponentQuery(typeof(Plants)));
			compositeAnyQuery.AddQuery(new HasComponentQuery(typeof(Zombies)));
			return compositeAnyQuery;
		}
		
		private static EntityQuery CreateSpecificFactionQuery(FactionType faction)
		{
			// FactionUtils supplies the component type for the given faction.
			Type factionClassType = FactionUtils.GetFactionClassType(faction);
			return new HasComponentQuery(factionClassType);
		}
	}
}
