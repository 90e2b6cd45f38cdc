/*
 * Serializable struct for one day marker: a label plus current, completed and missed flags.
 */
using BravoNor.Common;
using System;

namespace BravoNor.DailyBattle
{
	[Serializable]
	public struct DailyBattleDayMarkerData
	{
		public string Label;
		public bool IsCurrent;
		public bool IsCompleted;
		public bool IsMissed;
	}
}
