using System;
using System.Collections.Generic;
using System.Linq;

namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Where a card goes: its lane, its owner, and its index in that owner's line, where 0 is the
	/// front.
	/// </summary>
	public struct LanePlacementData
	{
		public int CardId;
		public int LaneId;
		public int PlayerId;
		public int OrderInLane;

		public LanePlacementData(int cardId, int laneId, int playerId, int orderInLane)
		{
			CardId = cardId;
			LaneId = laneId;
			PlayerId = playerId;
			OrderInLane = orderInLane;
		}
	}

	/// <summary>
	/// Fighters per player in order, where index 0 is the front; a player key exists only while it
	/// has at least one fighter.
	/// </summary>
	public class Lane : Component, Poolable, DeepCopyable
	{
		public const int FRONT_POSITION_ORDER = 0;

		public readonly Dictionary<int, List<int>> PlayerToFighterMap = new Dictionary<int, List<int>>();
		/// <summary>
		/// Describes where in the combat order this lane falls. Lanes cannot share the same number.
		/// </summary>
		public int CombatOrderIndex;
		public int EnvironmentId = VirtualEntityIds.INVALID_ID;
		public bool CancelsEnvironmentOnPlay;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			PlayerToFighterMap.Clear();
			CombatOrderIndex = 0;
			CancelsEnvironmentOnPlay = false;
			EnvironmentId = VirtualEntityIds.INVALID_ID;
		}

		/// <summary>
		/// Returns -1 when the player has no fighters. An empty list is never kept in the map, so
		/// indexing 0 does not fail.
		/// </summary>
		public int GetFrontFighterForPlayer(int playerId)
		{
			List<int> fighters = GetFightersForPlayer(playerId);
			
			//return -1 if the player has no fighters
			return fighters != null ? fighters[FRONT_POSITION_ORDER] : -1;
		}

		///<summary>Returns null if the player doesn't exist, or if the player has no fighters.</summary>
		public List<int> GetFightersForPlayer(int playerId)
		{
			PlayerToFighterMap.TryGetValue(playerId, out var fighters);
			return fighters;
		}

		/// <summary>
		/// Returns a new list holding the fighters of every other player, in map order.
		/// </summary>
		public IList<int> GetFightersNotForPlayer(int playerId)
		{
			List<int> fightersNotForPlayer = new List<int>();
			foreach (KeyValuePair<int, List<int>> fighters in PlayerToFighterMap)
			{
				if (fighters.Key != playerId)
				{
					fightersNotForPlayer.AddRange(fighters.Value);
				}
			}
			return fightersNotForPlayer;
		}

		///<summary>Returns 0 if the player has no fighters in this lane</summary>
		public int GetNumFightersForPlayer(int playerId)
		{
			List<int> fighters = GetFightersForPlayer(playerId);
			return fighters != null ? fighters.Count : 0;
		}

		public int GetNumTotalFighters()
		{
			int count = 0;
			foreach (List<int> fighters in PlayerToFighterMap.Values)
			{
				count += fighters.Count;
			}
			return count;
		}

		/// <summary>
		/// Returns the index within the owner's line, or -1 when the fighter is not in this lane.
		/// </summary>
		public int GetOrderInLane(int fighterId)
		{
			foreach (List<int> fighters in PlayerToFighterMap.Values)
			{
				int orderInLane = fighters.IndexOf(fighterId);
				if (orderInLane > -1)
				{
					return orderInLane;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns -1 when no player has this fighter.
		/// </summary>
		public int GetPlayerForFighter(int fighterId)
		{
			foreach (int playerId in PlayerToFighterMap.Keys)
			{
				List<int> fighters = PlayerToFighterMap[playerId];
				foreach (int fighter in fighters)
				{
					if (fighter == fighterId)
					{
						return playerId;
					}
				}
			}
			return -1;
		}
		/// <summary>
		/// Appends at the back: the order is the current count. LaneId is not set here.
		/// </summary>
		public void AddFighterForPlayer(int playerId, int fighterId)
		{
			List<int> fighters = GetOrCreateFightersForPlayer(playerId);
			int orderInLane = fighters.Count;
			LanePlacementData placement = new LanePlacementData
			{
				PlayerId = playerId,
				CardId = fighterId,
				OrderInLane = orderInLane
			};
			AddFighterForPlayer(placement);
		}

		///<summary>Inserts the card at the requested position, or at the back if the position is past the end.
		///Returns the resulting position of the card.</summary>
		public int AddFighterForPlayer(LanePlacementData placement)
		{
			List<int> fighters = GetOrCreateFightersForPlayer(placement.PlayerId);
			// An order equal to the count appends; a larger order also appends. A negative order
			// makes Insert throw.
			if (placement.OrderInLane <= fighters.Count)
			{
				fighters.Insert(placement.OrderInLane, placement.CardId);
			}
			else
			{
				fighters.Add(placement.CardId);
			}
			// IndexOf finds the first match, so a card already in the list returns its earlier
			// position.
			return fighters.IndexOf(placement.CardId);
		}

		///<summary>Creates an entry for the specified player if none exists, and returns a reference to the list 
		///of fighters at that lane.</summary>
		private List<int> GetOrCreateFightersForPlayer(int playerId)
		{
			if (!PlayerToFighterMap.TryGetValue(playerId, out var fighters))
			{
				fighters = new List<int>();
				PlayerToFighterMap.Add(playerId, fighters);
			}
			return fighters;
		}

		public void RemoveFighter(int cardId)
		{
			// Removal is collected first and done after the loop, because changing a dictionary
			// while enumerating it throws.
			IList<int> playersToRemove = new List<int>();
			foreach (KeyValuePair<int, List<int>> keyValuePair in PlayerToFighterMap)
			{
				keyValuePair.Value.Remove(cardId);
				// Empty entries are dropped so that missing keys can stand for players with no
				// fighters.
				if (keyValuePair.Value.Count == 0)
				{
					playersToRemove.Add(keyValuePair.Key);
				}
			}

			foreach (int player in playersToRemove)
			{
				PlayerToFighterMap.Remove(player);
			}
		}

		public bool ContainsFighter(int cardId)
		{
			foreach (List<int> playerCards in PlayerToFighterMap.Values)
			{
				if (playerCards.Contains(cardId))
				{
					return true;
				}
			}

			return false;
		}

		///<summary>Returns a collection of player IDs contained by the lane component.</summary>
		public static IEnumerable<int> GetPlayersInLane(Lane laneComponent)
		{
			// A live view of the keys; it changes as fighters are added and removed.
			return laneComponent.PlayerToFighterMap.Keys;
		}

		/// <summary>
		/// Returns true if the lane contains cards for multiple players.
		/// </summary>
		public static bool HasOpposingCardInLane(Lane laneComponent)
		{
			// True only when a second player has fighters, since empty entries are removed.
			return laneComponent.PlayerToFighterMap.Count > 1;
		}

		public IEnumerable<int> GetActivePlayers()
		{
			return PlayerToFighterMap.Keys;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			Lane sourceLane = (Lane)source;

			PlayerToFighterMap.Clear();
			foreach (KeyValuePair<int, List<int>> idListPair in sourceLane.PlayerToFighterMap)
			{
				// Each list is copied so the clone and the source never share a fighter list.
				List<int> newList = new List<int>();
				newList.AddRange(idListPair.Value);
				PlayerToFighterMap.Add(idListPair.Key, newList);
			}

			CombatOrderIndex = sourceLane.CombatOrderIndex;
			EnvironmentId = sourceLane.EnvironmentId;
			CancelsEnvironmentOnPlay = sourceLane.CancelsEnvironmentOnPlay;
		}

		public bool HasEnvironment()
		{
			return EnvironmentId != VirtualEntityIds.INVALID_ID;
		}
	}
}
