/*
 * Bootstraps a LocalPveGameTestContext: it is created and started in Awake and launched later in
 * Unity's Start, so startup comes before launch.
 */
using UnityEngine;
using strange.extensions.context.impl;
using BravoNor.Game;
using strange.extensions.context.api;

namespace BravoNor.Game
{
	public class GameTestRoot : BaseGameRoot
	{
		public void Awake()
		{
			context = new LocalPveGameTestContext(this, false);
			context.Start();
		}
		
		public void Start () 
		{
			context.Launch();
		}
	}
}
