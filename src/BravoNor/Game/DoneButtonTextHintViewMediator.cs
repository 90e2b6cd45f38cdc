/*
 * Links TriedToEndTurnSignal to the hint view: on registration it subscribes and activates the
 * view's game object, each dispatch calls Show, and OnRemove unsubscribes.
 */
namespace BravoNor.Game
{
    using strange.extensions.mediation.impl;

    public class DoneButtonTextHintViewMediator : Mediator
    {
        public DoneButtonTextHintViewMediator()
        {
            
        }
        
        [Inject]
        public DoneButtonTextHintView TextHintView{ private get; set; }

        [Inject]
        public TriedToEndTurnSignal TryHardSignal{ private get; set; }

        public override void OnRegister()
        {
            TryHardSignal.AddListener(TriedToEndTurn);
            TextHintView.gameObject.SetActive(true);
        }

        public override void OnRemove()
        {
            TryHardSignal.RemoveListener(TriedToEndTurn);
        }

        private void TriedToEndTurn()
        {
            TextHintView.Show();
        }
    }
}
