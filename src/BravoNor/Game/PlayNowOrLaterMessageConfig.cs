/*
 * Serializable holder for the play-now-or-later message object.
 */
using System;
using UnityEngine;

namespace BravoNor.Game
{
	[Serializable]
	public class PlayNowOrLaterMessageConfig
	{
		public GameObject PlayNowOrLater;
		
	}
}
