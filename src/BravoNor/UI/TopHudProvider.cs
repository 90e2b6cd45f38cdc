namespace BravoNor.UI
{
	/*
	 * This class is used to communicate the one and only hud
	 * in the top ants sceen to the terms of service
	 */
	public class TopHudProvider
    {
        /// <summary>
        /// Holds whichever HudView was set last. It stays null until SetTopHud is called.
        /// </summary>
        private HudView TopHud = null;

		public TopHudProvider()
		{

		}

        public void SetTopHud( HudView hudView )
        {
            TopHud = hudView;
        }

        public HudView GetTopHud()
        {
            return TopHud ;
        }
    }
}
