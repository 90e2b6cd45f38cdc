/*
 * Shows the sun dropper for a gain, then sets the sun count to AvailableSun and plays its
 * increment animation. OnStarted can zero the count first, moves the dropper to x and y zero and
 * waits for its end event. That handler unsubscribes, hides the dropper and completes the
 * animation.
 */
namespace BravoNor.Game
{
    public class SetAvailableSunAnimation : EffectAnimation
    {
        public SunCountView SunView;
        public SunDropperView SunDropperView;
        public bool IsLocal;
        public int AmountGained;
        public int AvailableSun;
        public bool ResetSunAtBeginning;
        private bool Complete;

        public override bool IsCompleted()
        {
            return Complete;
        }

        public override bool CanYield()
        {
            return Complete;
        }

        protected override void OnStarted()
        {
            if (ResetSunAtBeginning)
            {
                SunView.SetAvailableSun(0);
            }

            // The dropper's own z is kept, so only x and y are reset.
            SunDropperView.transform.position = new UnityEngine.Vector3(0f, 0f, SunDropperView.transform.position.z);
            SunDropperView.OnAnimationEnd.AddListener(HandleEndOfAnimation);
            SunDropperView.Show(AmountGained, IsLocal);
        }

        void HandleEndOfAnimation()
        {
            SunDropperView.OnAnimationEnd.RemoveListener(HandleEndOfAnimation);

            SunDropperView.Hide();
            SunView.SetAvailableSun(AvailableSun);
            SunView.DoIncrementAnimation();

            Complete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
