/*
 * Plays a named reveal animation on a summary card holder and can switch off its animation pieces
 * once that animation finishes.
 */
using System;
using System.Collections;
using UnityEngine;

namespace BravoNor.UI
{
    public class PackOpeningSummaryCardHolderView : CardGroupCardHolderView
    {
        public GameObject BackAnimationPieces;
        public GameObject FrontAnimationPieces;
        public GameObject PlaceholderJunk;
        public Animator Animator;

        public void PlayReveal(string revealAnim, bool destroyJunkWhenDone)
        {
            Animator.Play(revealAnim, -1, 0f);

            if (destroyJunkWhenDone)
            {
                StartCoroutine(OnAnimEnd(DisableAnimationPieces));
            }
        }

        private IEnumerator OnAnimEnd(Action toDo)
        {
            // Waits one frame so the Animator reports the newly played state before normalizedTime
            // is checked; without this, the previous state could satisfy the wait at once.
            yield return null;
            yield return new WaitUntil(() => Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1);

            toDo();
        }

        public void DestroyPlaceholderJunk()
        {
            if (PlaceholderJunk != null)
            {
                // DestroyImmediate removes the object right away, and nulling the field makes
                // repeated calls do nothing.
                DestroyImmediate(PlaceholderJunk);
            }

            PlaceholderJunk = null;
        }

        public void DisableAnimationPieces()
        {
            this.Animator.enabled = false;
            BackAnimationPieces.SetActive(false);
            FrontAnimationPieces.SetActive(false);
        }
    }
}
