/*
 * Maps an engine entity to a TargetSorOrder bucket by testing its type in a fixed order: Player,
 * Lane, Environment, then Card. The first test that passes wins, and anything that matches none of
 * them gets None.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public static class TargetSortOrderDecider
	{
		public static TargetSorOrder GetSortOrder(Entity entity)
		{
			if (EntityUtils.IsType<Player>(entity))
			{
				return TargetSorOrder.Hero;
			}
			else if (EntityUtils.IsType<Lane>(entity))
			{
				return TargetSorOrder.Lane;
			}
			else if (EntityUtils.IsType<Engine.Components.Environment>(entity))
			{
				return TargetSorOrder.Environment;
			}
			else if (EntityUtils.IsType<Card>(entity))
			{
				return TargetSorOrder.Card;
			}
			else
			{
				return TargetSorOrder.None;
			}
		}
	}
}
