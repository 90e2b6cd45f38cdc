/*
 * ScriptableObject that holds the turn timer timings and hands them out as the object to serialize
 * through ToJsonObject.
 */
using BravoNor.Common;
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Game
{
	public class TurnTimerConfigAsset : ScriptableObject, JsonEnabledAssetProcessor
	{
		public TurnTimerConfig Timings = new TurnTimerConfig();

		public object ToJsonObject()
		{
			return Timings;
		}
	}
}
