/*
 * Unity entry object that builds the automated game player context in Awake and starts it at once.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace BravoNor.Cheats.Automation
{
    public class AutomatedGamePlayerRoot : ContextView
	{
		public AutomatedGamePlayerRoot ()
		{
		}

		private void Awake ()
		{
			context = new AutomatedGamePlayerContext (this, true);
			context.Start ();
		}
	}
}
