/*
 * Turns a screen point into an ordered list of the entity ids under it, then picks which of them a
 * tap or a card drag should land on. GetOverlappedEntityIds gets view ids from the injected
 * EntityViewMapper and sorts them by the TargetSorOrder of each entity, which it looks up through
 * the current GameFacade. The tap and drag pickers then walk such a list in order, and both return
 * -1 for an empty list.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using System;
using BravoNor.Engine.Dtos;
namespace BravoNor.Game{
	public class ViewEntityOverlapFinder {
		[Inject]
		public EntityViewMapper ViewMapper { private get; set; }
		[Inject]
		public GameFacadeDecider GameFacadeDecider { private get; set; }
		[Inject]
		public PlayCache PlayCache { private get; set; }

		public virtual List<int> GetOverlappedEntityIds(Vector3 point)
		{
			List<int> overlappedEntities = this.ViewMapper.GetViewIdsUnderPoint (point);
			// Sorts ascending by the enum's underlying value. List.Sort is not stable, so ids with
			// equal sort order can end up in any relative order.
			overlappedEntities.Sort (SortTappedEntities);

			return overlappedEntities;
		}

		private int SortTappedEntities(int entityId1, int entityId2)
		{
			TargetSorOrder sortOrder1 = this.GetSortOrder(entityId1);
			TargetSorOrder sortOrder2 = this.GetSortOrder(entityId2);
			return sortOrder1.CompareTo(sortOrder2);
		}

		private TargetSorOrder GetSortOrder(int entityId)
		{
			// Runs twice per comparison, once for each id, so every comparison fetches the facade
			// and both entities again.
			GameFacade facade = this.GameFacadeDecider.GetGameFacade();
			Engine.Entity entity = facade.GetEntityById (entityId);
			return TargetSortOrderDecider.GetSortOrder (entity);
		}

		/// <summary>
		/// Returns the first non-lane id and uses lanes only as a fallback, in which case the last
		/// lane seen is returned. For example, [lane 4, card 9] gives 9, [lane 4, lane 5] gives 5,
		/// and an empty list gives -1.
		/// </summary>
		public virtual int GetTopTappedEntityId(IEnumerable<int> overlappedEntities)
		{
			int lanedId = -1;
			GameFacade facade = this.GameFacadeDecider.GetGameFacade();
			
			foreach (int id in overlappedEntities)
			{
				Engine.Entity entity = facade.GetEntityById(id);
				bool isLane = entity.HasComponent<Engine.Components.Lane>();
				if (!isLane)
				{
					return id;
				}

				lanedId = id;
			}

			return lanedId;
		}

		public virtual int GetTopDraggedEntityId(IEnumerable<int> overlappedEntities, int cardId)
		{
			// If we've picked up a non-card entity then use default tap behavior
			List<Play> plays = this.PlayCache.GetPlaysForCard(cardId);
			// Only a null list falls back to tap rules. An empty list goes on to
			// GetFirstValidTarget, where no id matches, so it yields the last id.
			if (plays == null)
			{
				return this.GetTopTappedEntityId(overlappedEntities);
			}

			return GetFirstValidTarget (overlappedEntities, plays);
		}

		/// <summary>
		/// Returns the first id that appears in the Targets of any play. If no id does, it returns
		/// the last id in the list, or -1 when the list is empty.
		/// </summary>
		private static int GetFirstValidTarget (IEnumerable<int> overlappedEntities, List<Play> plays)
		{
			int lastSeenId = -1;
			foreach(int id in overlappedEntities)
			{
				foreach (Play play in plays)
				{
					if (play.Targets.Contains(id))
					{
						return id;
					}
				}

				lastSeenId = id;
			}

			return lastSeenId;
		}
	}
}
