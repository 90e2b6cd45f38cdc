/*
 * Shows the chosen PvP mode by passing it to the hint and marking one of the casual and ranked
 * buttons as selected, the other as unselected.
 */
using BravoNor.Engine;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PVP
{
    public class PvpModeNavigationView : MonoBehaviour
    {
        public Button CasualButton;
        public Button RankedButton;
        public ChooseModeHint ChooseModeHint;

        /// <summary>
        /// Only CASUAL and RANKED change the buttons; any other mode just updates the hint.
        /// </summary>
        public void SetMode(PvpMode mode)
        {
            // The hint is updated first and for every mode, so None still reaches it.
            ChooseModeHint.SetMode(mode);

            if (mode == PvpMode.Casual)
            {
                SetIsSelected(CasualButton, true);
                SetIsSelected(RankedButton, false);
            }

            if (mode == PvpMode.Ranked)
            {
                SetIsSelected(CasualButton, false);
                SetIsSelected(RankedButton, true);
            }
        }

        private void SetIsSelected(Selectable button, bool isSelected)
        {
            // A selected button is made non-interactive, so tapping the current mode again does
            // nothing.
            button.interactable = !isSelected;
            button.animator.SetBool(PvpModeSelectAnimatorProperty.IsSelected.Id, isSelected);
        }
    }
}
