/*
 * Destroys the configured object when the quit button is pressed; with no object set, pressing
 * does nothing.
 */
using UnityEngine;

namespace Carrot
{
	[AddComponentMenu("Carrot/Cheats/Internal/Cheat Menu Button Quit")]
    public class CheatMenuButtonQuit : CarrotViewHandlerBase
    {
        [SerializeField]
        private GameObject ObjectToDestroy;

        [SerializeField]
        private GameObject QuitButton;

        // Use this for initialization
        private void Start()
        {
            SetButtonCallback(QuitButton, OnQuit);
        }

        private void OnQuit()
        {
            if (ObjectToDestroy != null)
            {
                // Unity carries out the destroy after the current update, not at this call.
                Destroy(ObjectToDestroy);
            }
        }
    }
}
