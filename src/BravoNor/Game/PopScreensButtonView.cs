/*
 * Button handlers that pop screens off the screen loader's stack, either a fixed number of them or
 * back to a named screen.
 */
using BravoNor.Common;
using BravoNor.Engine;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public class PopScreensButtonView : View
    {
        public string PopToScreenName;
        public int PopCount = 1;

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void HandleButtonPressed()
        {
            // A PopCount of zero or less pops nothing; the default of 1 pops one screen.
            for (var i = 0; i < PopCount; i++)
            {
                ScreenLoader.PopScreen();
            }
        }

        public void HandlePopToScreenName()
        {
            try
            {
                // When the named screen is not on the stack, the exception is caught and logged as
                // an error instead of propagating.
                ScreenLoader.PopToScreen(PopToScreenName);
            }
            catch (ScreenNotFoundOnStackException)
            {
                Logger.LogError("GAME", "PopScreensButtonView is trying to pop to screen " + PopToScreenName + ", but it's not on the screen stack!");
            }
        }
    }
}
