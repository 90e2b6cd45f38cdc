/*
 * Destroys its game object once the current animation on animator layer 0 has finished playing.
 * Until a timer is started, each Update reads the current state's length. Once the length is
 * nonzero, it schedules a delayed call for the remaining time. That call destroys the object
 * through the assigned lifecycle manager, or through the shared instance if none is assigned.
 */
using System;
using UnityEngine;
using BravoNor.Utilities;

namespace BravoNor
{
    public class DestroyAfterAnimation : MonoBehaviour
    {
        public ObjectLifecycleManager Destroyer;

        /// <summary>
        /// Set once the delayed destroy is scheduled, so Update stops scheduling more.
        /// </summary>
        bool DestroyTimerStarted;

        void Update ()
        {
            if(DestroyTimerStarted)
            {
                return;
            }

            Animator animator = GetComponent<Animator>();
            float preInverseLength = animator.GetCurrentAnimatorStateInfo(0).length;

            // A zero length means no usable state yet, so the check is retried on the next frame.
            if (!Mathf.Approximately(preInverseLength, 0))
            {
                // Remaining time is length minus elapsed. For a 2 s state at normalizedTime 0.25,
                // that is 2 - 0.5 = 1.5 s.
                float invLength = (preInverseLength - animator.GetCurrentAnimatorStateInfo(0).normalizedTime * preInverseLength);

                DestroyAfter(invLength, gameObject);
                DestroyTimerStarted = true;
            }
        }

        void DestroyAfter (float time, UnityEngine.Object objectToDestroy)
        {
            TweenFactory.GetInstance ().DelayedCall (time, () =>
            {
                // Unity's null check also treats an already-destroyed object as null, so a second
                // destroy is skipped.
                if (null != objectToDestroy)
                {
                    ObjectLifecycleManager destroyer = GetDestroyer();
                    destroyer.Destroy(objectToDestroy);
                }
            });
        }
        
        ObjectLifecycleManager GetDestroyer()
        {
            if (Destroyer == null)
            {
                Destroyer = UnityObjectLifecycleManager.GetInstance();
            }

            return Destroyer;
        }
    }
}
