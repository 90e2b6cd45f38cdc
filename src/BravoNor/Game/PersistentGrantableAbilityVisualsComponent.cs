/*
 * Shows or hides a set of visuals for one ability type by counting grants. The visuals switch on
 * at the first grant and off when removals bring the count back to zero. Grants and removals of
 * other types are ignored, a removal at zero changes nothing, and ResetState forces the count to
 * zero and the visuals off.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
    public class PersistentGrantableAbilityVisualsComponent : MonoBehaviour, GrantableAbilityVisualsComponent
    {
        public GrantableAbilityType AbilityType;
        public List<ToggleableViewObject> Visuals;

        private int Counter = 0;

        public void HandleAbilityGranted(GrantableAbilityType type)
        {
            if (AbilityType == type)
            {
                IncrementCounter();
            }
        }

        private void IncrementCounter()
        {
            Counter++;
            // Example: two grants and then one removal leave the count at 1, so the visuals stay
            // on.
            if (Counter == 1)
            {
                SetVisualsActiveState(true);
            }
        }

        public void HandleAbilityRemoved(GrantableAbilityType type)
        {
            if (AbilityType == type)
            {
                Remove();
            }
        }

        public void ResetState()
        {
            Counter = 0;
            SetVisualsActiveState(false);
        }

        public void Remove()
        {
            if (Counter > 0)
            {
                Counter--;
                if (Counter == 0)
                {
                    SetVisualsActiveState(false);
                }
            }
        }

        private void SetVisualsActiveState(bool isActive)
        {
            foreach (ToggleableViewObject visual in Visuals)
            {
                visual.Toggle(isActive);
            }
        }
    }
}
