namespace BravoNor.Game
{
    /// <summary>
    /// Shows the combat preview for a card about to be played at a spot of a lane, and hides it.
    /// </summary>
    public class LaneCombatOverlayController
    {
        [Inject]
        public ShowLaneCombatOverlaySignal ShowLaneCombatOverlaySignal { private get; set; }

        public LaneUIPosition ShownPosition { get; private set; } = LaneUIPosition.Invalid;

        public void ShowCombatForPlayingCardAt(LaneUIPosition position)
        {
            ShownPosition = position;
            ShowLaneCombatOverlaySignal.Dispatch();
        }

        public void Hide()
        {
            ShownPosition = LaneUIPosition.Invalid;
        }
    }
}
