/*
 * Test helper that flips the referenced HeroesButton between interactable and not each time
 * ToggleButtonDisabled is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class HeroesButtonTestRig : MonoBehaviour
    {
        public HeroesButton TestButton;

        public void ToggleButtonDisabled()
        {
            TestButton.interactable = !TestButton.interactable;
        }
    }
}
