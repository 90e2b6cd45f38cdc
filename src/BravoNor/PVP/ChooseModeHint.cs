/*
 * Sets an Animator flag saying whether a PvP mode has been picked. Awake caches the Animator from
 * the same object, so it must run before SetMode is called.
 */
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.PVP
{
    public class ChooseModeHint : MonoBehaviour
    {
        private Animator Animator;

        public void Awake()
        {
            Animator = GetComponent<Animator>();
        }

        /// <summary>
        /// Any mode other than NONE counts as chosen.
        /// </summary>
        public void SetMode(PvpMode mode)
        {
            var isModeChosen = mode != PvpMode.None;
            Animator.SetBool(PvpModeSelectAnimatorProperty.IsModeChosen.Id, isModeChosen);
        }
    }
}
