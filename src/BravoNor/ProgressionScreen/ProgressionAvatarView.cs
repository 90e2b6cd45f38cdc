/*
 * Drives a progression avatar's Animator from node state, setting its complete and active bool
 * parameters by precomputed ids. The Animator is fetched in Awake, so Awake must run before either
 * setter is called.
 */
using UnityEngine;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionAvatarView : MonoBehaviour
    {
        Animator Animator;

        public void Awake()
        {
            Animator = GetComponent<Animator>();
        }

        public void SetIsNodeComplete(bool isNodeComplete)
        {
            Animator.SetBool(AnimatorParameters.IsCompleteBool.Id, isNodeComplete);
        }

        public void SetIsNodeActive(bool isNodeActive)
        {
            Animator.SetBool(AnimatorParameters.IsActiveBool.Id, isNodeActive);
        }
    }
}
