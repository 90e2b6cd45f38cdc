using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// A lane on the board: its place in combat order, its terrain, the cards standing in it, the
	/// pointer's hover over its spots and the overlay shown while it is a valid target.
	/// </summary>
	public class LaneViewComponent : View, LaneView
	{
		public int CombatOrderIndex;

		public GameObject ValidTargetOverlay;

		public readonly LaneHoverState HoverState = new LaneHoverState();

		private readonly List<CardView> CardsInLane = new List<CardView>();

		public int LaneId { get; private set; }

		public LaneType TerrainType { get; private set; }

		public void SetLaneId(int laneId)
		{
			LaneId = laneId;
		}

		public void SetTerrainType(Entity lane)
		{
			if (lane.HasComponent<HighgroundTerrain>())
			{
				TerrainType = LaneType.Highground;
			}
			else if (lane.HasComponent<WaterTerrain>())
			{
				TerrainType = LaneType.Water;
			}
			else
			{
				TerrainType = LaneType.Grass;
			}
		}

		public int GetCombatOrderIndex()
		{
			return CombatOrderIndex;
		}

		public List<CardView> GetCardsInLane()
		{
			return CardsInLane;
		}

		public void SetValidTargetOverlay(bool isActive)
		{
			if (ValidTargetOverlay != null)
			{
				ValidTargetOverlay.SetActive(isActive);
			}
		}
	}

	/// <summary>
	/// Which part of the lane the pointer is over; each change is sent once, on entering or
	/// leaving.
	/// </summary>
	public class LaneHoverState
	{
		public readonly Signal ExitLane = new Signal();
		public readonly Signal EnterBackSpot = new Signal();
		public readonly Signal ExitBackSpot = new Signal();
		public readonly Signal EnterFrontSpot = new Signal();
		public readonly Signal ExitFrontSpot = new Signal();

		public bool IsOverBackSpot { get; private set; }
		public bool IsOverFrontSpot { get; private set; }

		public void Reset()
		{
			IsOverBackSpot = false;
			IsOverFrontSpot = false;
		}

		public void SetOverBackSpot(bool isOver)
		{
			if (isOver == IsOverBackSpot)
			{
				return;
			}
			IsOverBackSpot = isOver;
			(isOver ? EnterBackSpot : ExitBackSpot).Dispatch();
			SendExitLaneIfOutside(isOver);
		}

		public void SetOverFrontSpot(bool isOver)
		{
			if (isOver == IsOverFrontSpot)
			{
				return;
			}
			IsOverFrontSpot = isOver;
			(isOver ? EnterFrontSpot : ExitFrontSpot).Dispatch();
			SendExitLaneIfOutside(isOver);
		}

		private void SendExitLaneIfOutside(bool enteredSpot)
		{
			if (!enteredSpot && !IsOverBackSpot && !IsOverFrontSpot)
			{
				ExitLane.Dispatch();
			}
		}
	}
}
