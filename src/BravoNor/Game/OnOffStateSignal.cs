using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    [System.Serializable]
    public class ToggleableViewObjectGroup
    {
        public List<ToggleableViewObject> ObjectSeries;

        [HideInInspector]
        public bool HasFired;
    }

    [System.Serializable]
    public class ToggleableViewObject
    {
        public UnityEngine.GameObject GameObject;
        public bool OnOffToggle;

        public void Toggle(bool isActive)
        {
            if (GameObject != null)
            {
                // Active gives the inverse of OnOffToggle and inactive gives OnOffToggle; null
                // objects are skipped.
                bool toggle = isActive ? !OnOffToggle : OnOffToggle;
                GameObject.SetActive(toggle);
            }
        }
    }

    /// <summary>
    /// Toggles the active state of groups of game objects, one group
    /// per matching animation event.
    /// </summary>
    public class OnOffStateComponent : MonoBehaviour, CardAvatarAnimationEventListener
    {
        public int EventId;

        public List<ToggleableViewObjectGroup> ToggleableGroups;

        /// <summary>
        /// For each group in the series, if the group has not been triggered,
        /// toggle its objects, mark it as triggered and break.
        /// </summary>
        public void HandleEvent(int eventId)
        {
            if (eventId == EventId)
            {
                for (int i = 0; i < ToggleableGroups.Count; i++)
                {
                    if (false == ToggleableGroups[i].HasFired)
                    {
                        ToggleableGroups[i].HasFired = true;
                        ToggleObjects(ToggleableGroups[i], true);
                        break;
                    }
                }
            }
        }
		
        /// <summary>
        /// For each group in the series, mark it as not triggered and set
        /// its objects back to their initial state.
        /// </summary>
        public void ResetState()
        {
            // Resets in reverse order, so an object in several groups ends with the state its
            // first group gives it.
            for (int i = ToggleableGroups.Count - 1; i >= 0; i--)
            {
                ToggleableGroups[i].HasFired = false;
                ToggleObjects(ToggleableGroups[i], false);
            }
        }

        private void ToggleObjects(ToggleableViewObjectGroup objectGroup, bool toggleActive)
        {
            for (int i=0; i<objectGroup.ObjectSeries.Count; i++)
            {
                ToggleableViewObject viewObject = objectGroup.ObjectSeries[i];
                // Uses the inverse of ToggleableViewObject.Toggle: active gives OnOffToggle
                // itself. Null objects are not skipped here.
                bool toggle = (viewObject.OnOffToggle == toggleActive);
                viewObject.GameObject.SetActive(toggle);
            }
        }
    }
}
