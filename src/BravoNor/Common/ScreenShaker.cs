/*
 * Shakes the main camera for a set time after ShakeScreen is called. Each frame, Update moves the
 * camera to a random point within a shrinking radius of the origin and keeps its z. Once the time
 * runs out, Update puts the camera back at the origin and stops.
 */
using BravoNor.Application;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Common
{
    public class ScreenShaker : View
    {
        private float TimeLeft;
        private float Magnitude;
        private float Decay;
        private bool IsShaking;

        public void ShakeScreen(ShakeData data)
        {
            TimeLeft = data.Time;
            Magnitude = data.Magnitude;
            Decay = data.Decay;
            IsShaking = true;
        }

        public void Update()
        {
            if( !IsShaking )
            {
                return;
            }

            if (TimeLeft > 0)
            {
                Vector2 shakeUnitCircle = Random.insideUnitCircle * Magnitude;
                Camera.main.transform.position = new Vector3(shakeUnitCircle.x, shakeUnitCircle.y,
                    Camera.main.transform.position.z);
                TimeLeft -= Time.deltaTime;
                // Decay is a per-frame fraction: Magnitude 1 with Decay 0.1 gives 1, 0.9, 0.81 on
                // successive frames.
                Magnitude -= Magnitude * Decay;
            }
            else
            {
                Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);
                IsShaking = false;
            }
        }
    }
}
