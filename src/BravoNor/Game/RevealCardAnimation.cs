/*
 * Reveals one card once its gravestone signals. OnStarted resolves the CardView, listens to the
 * gravestone's start-reveal signal and hides the gravestone. It also shows the reveal tooltip for
 * cards the local player does not own. When the signal arrives, HandleStartReveal unsubscribes,
 * reveals the card and marks the animation complete; until then IsCompleted and CanYield are both
 * false.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class RevealCardAnimation : EffectAnimation
    {
        public int CardId;

        private CardView Card;

        private bool IsComplete;

        [Inject]
        public EntityViewMapper ViewMap { private get; set; }
        
        [Inject]
        public InGameCardTooltipManager TooltipManager { private get; set; }
        
        [Inject]
        public GameModel GameModel { private get; set; }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
            Card = ViewMap.GetViewObject<CardView>(CardId);
            GravestoneView gravestone = Card.GetGravestone();
            // The listener is attached before Hide, so a reveal signal raised during Hide is still
            // received.
            gravestone.GetStartRevealSignal().AddListener(HandleStartReveal);
            gravestone.Hide();

            if (!GameModel.IsLocalPlayersCard(CardId))
            {
                TooltipManager.ShowOnRevealTooltip(Card, null);
            }
        }

        private void HandleStartReveal()
        {
            GravestoneView gravestone = Card.GetGravestone();
            // The listener is removed first, so a repeated signal cannot reveal the card again.
            gravestone.GetStartRevealSignal().RemoveListener(HandleStartReveal);
            Card.Reveal();
            IsComplete = true;
        }
    }
}
