/*
 * Inspector settings for a tutorial that fires when the user's TriggerTag has a positive value;
 * TutorialOnTagTriggerAdapter exposes them to TutorialManager.
 */
using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.Tutorial
{
    public class TutorialOnTagTriggerComponent : TutorialTriggerComponent
    {
        /// <summary>
        /// Compared with &gt;= after TutorialTriggerCommand has counted the current visit, so a
        /// value of 1 fires on the first view.
        /// </summary>
        [Tooltip("This Tutorial will trigger only if this screen has already been viewed by the User this many times")]
        public int TriggerCount;

        [Tooltip("This Tutorial will trigger only if this UserTag is set to a value greater than 0")]
        public UserTag TriggerTag;

        [Tooltip("Tag that will be set once this tutorial has been seen")]
        public UserTag TutorialTag;

        [Tooltip("How many times the User should see this tutorial")]
        public TutorialSeenLimit SeenLimit;

        /// <summary>
        /// Passed to ShowTutorialCommand as the overlay prefab path.
        /// </summary>
        [Tooltip("Path to the Prefab that should be displayed for the tutorial")]
        public string TutorialViewPath = "Prefabs/";
    }
}
