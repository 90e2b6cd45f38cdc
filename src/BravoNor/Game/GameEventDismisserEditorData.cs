/*
 * Serializable editor fields for a dismiss setting, copied into a GameEventDismissConfig;
 * TimeToWait is copied whatever the dismiss type.
 */
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Game
{
	[System.Serializable]
	public class GameEventDismisserEditorData
	{
		public GameEventDismissType DismissType;
		public float TimeToWait;

		public GameEventDismisserEditorData ()
		{
		}

		public void CopyValuesTo (GameEventDismissConfig config)
		{
			config.Type = DismissType;
			config.TimeToWait = TimeToWait;
		}
	}
}
