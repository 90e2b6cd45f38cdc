/*
 * Shows the mulligan countdown as text, hidden until the remaining time falls to
 * TimeUntilEndBeforeShowing. Once shown, the text stays visible until Deactivate is called.
 */
using System;
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class MulliganTurnTimerView : MonoBehaviour, TurnTimerViewAdapter
    {
        public TMPro.TextMeshProUGUI Text;
        public string TimeFormat = "mm:ss";
        /// <summary>
        /// Compared with timeLeft, which SetTimerText treats as milliseconds, so 10000 shows the
        /// text during the last 10 seconds.
        /// </summary>
        public float TimeUntilEndBeforeShowing = 10000f;

        public void Awake()
        {
            SetTextVisibility(false);
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
            SetTextVisibility(false);
        }

        public void UpdateTime(long timeLeft, long duration)
        {
            if (timeLeft <= TimeUntilEndBeforeShowing)
            {
                SetTextVisibility(true);
                SetTimerText(timeLeft);
            }
        }

        private void SetTextVisibility(bool isVisible)
        {
            Text.gameObject.SetActive(isVisible);
        }

        private void SetTimerText(long timeLeft)
        {
            float seconds = timeLeft * 0.001f;

            // Formats by adding the seconds to DateTime's zero value: 9500 ms gives 00:09 with the
            // default format.
            DateTime timeLeftTimer = new DateTime().AddSeconds(seconds);
            Text.text = timeLeftTimer.ToString(TimeFormat);
        }
    }
}
