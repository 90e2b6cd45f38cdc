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
			// Checks run in this order, so the first matching type wins. The enum value then
			// decides tap priority.
			if (entity.IsType<Player>())
			{
				return TargetSorOrder.Hero;
			}
			else if (entity.IsType<Lane>())
			{
				return TargetSorOrder.Lane;
			}
			else if (entity.IsType<Engine.Components.Environment>())
			{
				return TargetSorOrder.Environment;
			}
			else if (entity.IsType<Card>())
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
