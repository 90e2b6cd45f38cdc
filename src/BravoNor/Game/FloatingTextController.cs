using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Plays a banner text (phase starts, wins, the huge wave). A banner that holds the game is
    /// queued with the effect animations and keeps later ones waiting until it has been shown for
    /// its display time; any other banner plays at once.
    /// </summary>
    public class FloatingTextController
    {
        public const float DisplaySeconds = 1.5f;

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        public void CreateTextAnimation(GameObject text, bool holdsGame)
        {
            if (text == null)
            {
                return;
            }
            if (holdsGame)
            {
                AnimationQueue.AddAnimation(new FloatingTextAnimation(text));
            }
            else
            {
                Show(text);
            }
        }

        private static void Show(GameObject text)
        {
            // Turning the banner off and on restarts its animator from the first frame.
            text.SetActive(false);
            text.SetActive(true);
        }

        private class FloatingTextAnimation : EffectAnimation
        {
            private readonly GameObject Text;
            private float ShownSeconds;
            private bool Completed;

            public FloatingTextAnimation(GameObject text)
            {
                Text = text;
            }

            public override bool IsCompleted()
            {
                return Completed;
            }

            public override bool CanYield()
            {
                return false;
            }

            protected override void OnStarted()
            {
                Show(Text);
            }

            public override void Update()
            {
                if (Completed)
                {
                    return;
                }
                ShownSeconds += Time.deltaTime;
                if (ShownSeconds >= DisplaySeconds)
                {
                    Completed = true;
                    FinishAnimation();
                }
            }
        }
    }
}
