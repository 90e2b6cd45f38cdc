/*
 * Shows the opponent's turn timer as a thought bubble. UpdateTime makes the bubble visible once
 * timeLeft falls to TimeUntilEndBeforeShowing and starts flashing at TimeUntilEndBeforeFlashing,
 * with a flash speed that rises as time runs out. Update animates the flash each frame, but only
 * while the view is activated. Deactivate stops the flashing, restores white and hides the bubble.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class OpponentTurnTimerView : MonoBehaviour, TurnTimerViewAdapter
    {
        public ThoughtBubbleView ThoughtBubble;
        public long TimeUntilEndBeforeShowing = 30000L;
        public long TimeUntilEndBeforeFlashing = 6000L;
        public float InitialFlashSpeed = 1.0f;
        public float MaxFlashSpeed = 5.0f;
        public Color FlashColor = Color.red;

        private bool IsActive = false;
        private bool IsFlashing = false;
        private float FlashTime = 0.0f;
        private float FlashSpeed = 0f;

        public void Activate()
        {
            IsActive = true;
        }

        public void Deactivate()
        {
            IsFlashing = false;
            IsActive = false;
            ThoughtBubble.SetColor(Color.white);
            ThoughtBubble.SetIsVisible(false);
        }

        public void UpdateTime(long timeLeft, long duration)
        {
            CheckIfShouldShowThoughtBubble(timeLeft);
            CheckIfShouldStartFlashing(timeLeft);
        }

        private void CheckIfShouldStartFlashing(long timeLeft)
        {
            // Below the threshold, flash speed is recomputed on every update, but StartFlashing
            // resets the phase only on the first one.
            if (timeLeft <= TimeUntilEndBeforeFlashing)
            {
                StartFlashing();
                FlashSpeed = CalculateFlashSpeed(timeLeft);
            }
        }

        private void CheckIfShouldShowThoughtBubble(long timeLeft)
        {
            if (timeLeft <= TimeUntilEndBeforeShowing)
            {
                ThoughtBubble.SetIsVisible(true);
            }
        }

        private float CalculateFlashSpeed(long timeLeft)
        {
            // Speed is linear, from InitialFlashSpeed at the threshold to MaxFlashSpeed at zero.
            // Example with defaults: a timeLeft of 3000 gives 5 + (1 - 5) * 3000 / 6000 = 3.
            return MaxFlashSpeed + (InitialFlashSpeed - MaxFlashSpeed) * timeLeft / TimeUntilEndBeforeFlashing;
        }

        public void Update()
        {
            if (IsActive)
            {
                UpdateFlash();
            }
        }

        private void UpdateFlash()
        {
            if (IsFlashing)
            {
                // PingPong swings alpha between 0 and 1, so at a FlashSpeed of 1 each swing
                // between white and FlashColor takes one second.
                float alpha = Mathf.PingPong(FlashTime, 1.0f);
                Color col = Color.Lerp(Color.white, FlashColor, alpha);
                ThoughtBubble.SetColor(col);
                FlashTime += Time.deltaTime * FlashSpeed;
            }
        }

        private void StartFlashing()
        {
            if (!IsFlashing)
            {
                IsFlashing = true;
                FlashTime = 0.0f;
            }
        }
    }
}
