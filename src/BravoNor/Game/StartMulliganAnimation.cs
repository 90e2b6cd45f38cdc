namespace BravoNor.Game
{
    /// <summary>
    /// Opens the local player's redraw screen, so it is there before the drawn cards fly to it.
    /// </summary>
    public class StartMulliganAnimation : EffectAnimation
    {
        [Inject]
        public NonEntityViewMapper NonEntityViewMapper { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        public override bool IsCompleted()
        {
            return IsStarted;
        }

        public override bool CanYield()
        {
            return IsStarted;
        }

        protected override void OnStarted()
        {
            var mulliganView = NonEntityViewMapper.GetViewObject<MulliganView>(NonEntityViewId.LocalMulliganScreen);
            if (mulliganView != null)
            {
                mulliganView.StartMulligan(ResourceInstantiator);
            }
            FinishAnimation();
        }
    }
}
