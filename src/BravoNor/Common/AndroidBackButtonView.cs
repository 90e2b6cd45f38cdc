using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// Polls Escape (the Android back key) each frame and dispatches at most once per press.
    /// </summary>
    public class AndroidBackButtonView : View
    {
        private bool EscapeKeyHandled;
        private int EscapeKeyDownCounter;
        public Signal BackButtonDetector = new Signal();
        
        private bool FirstWake = true;

        public void Update()
        {
            if (WeThinkWeDontNeedToDoAnything())
            {
                return;
            }

            BackButtonDetector.Dispatch();
            ResetState();
        }

        /// <summary>
        /// Marking the press handled stops later frames of the same press from dispatching again. A
        /// negative counter (extra up events) is pulled back to 0.
        /// </summary>
        private void ResetState()
        {
            EscapeKeyHandled = true;
            
            if (EscapeKeyDownCounter < 0)
            {
                EscapeKeyDownCounter = 0;
            }
        }

        /// <summary>
        /// A true result suppresses dispatch. The counter holds downs minus ups, and dispatch
        /// happens only while it is nonzero and the press is not yet handled.
        /// </summary>
        private bool WeThinkWeDontNeedToDoAnything()
        {
            // Very simple way to track if the escape key was pressed
            if (Input.GetKeyDown(KeyCode.Escape)) 
            {
                EscapeKeyDownCounter += 1;
            }
            
            if (Input.GetKeyUp(KeyCode.Escape)) 
            {
                EscapeKeyDownCounter -=1;
            }
            
            // A zero counter means no unmatched press, so the handled flag is cleared and the next
            // press can fire.
            if (EscapeKeyDownCounter == 0 && Input.GetKey(KeyCode.Escape))
            {
                EscapeKeyHandled = false;
                return true;
            }

            if (EscapeKeyDownCounter == 0)
            {
                EscapeKeyHandled = false;
                return true;
            }

            // Stop sending any events after the initial one, this allows us to capture the final up or the later down event if needed
            if (EscapeKeyHandled)
            {
                return true;
            }

            return false;
        }

        public void OnApplicationPause(bool pause)
        {
            // We dont care if the app is getting minimized, this is handled by the minimizer
            if (pause)
            {
                return;
            }

            // The first resume is skipped. Later resumes take the counter from 1 to 0 to absorb a
            // key-up that was lost.
            if (FirstWake != true)
            {
                // Android only gives a UP event as part of the wake app sequence so it catches up here to make sure it reaches zero
                if (EscapeKeyDownCounter == 1)
                {
                    EscapeKeyDownCounter -= 1;
                }
            }
            else
            {
                FirstWake = false;
            }
        }
    }
}
