/*
 * Scene entry point that creates and starts the PvP game context on Awake.
 */
using UnityEngine;
using strange.extensions.context.api;

namespace BravoNor.Game
{
	public class PvPGameRoot : BaseGameRoot 
	{
		// Use this for initialization
		void Awake ()
		{
			context = new LocalPvPGameContext (this, true);
			context.Start ();
		}
	}
}
