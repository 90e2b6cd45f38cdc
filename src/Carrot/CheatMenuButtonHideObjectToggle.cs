/*
 * A button that flips a group of objects on and off and shows a second group only while the first
 * is hidden. It also hides button lists together with the first group. Start keeps the second
 * group hidden until the first press.
 */
using UnityEngine;

namespace Carrot
{
    [AddComponentMenu("Carrot/Cheats/Internal/Cheat Menu Button Hide Object Toggle")]
    public class CheatMenuButtonHideObjectToggle : CarrotViewHandlerBase
    {
        [SerializeField]
        private GameObject ButtonHide;

        [SerializeField] 
        private GameObject[] ObjectsToHide;

        [SerializeField] 
        private GameObject[] ObjectsToShow;

        [SerializeField]
        private GameObject[] ButtonListsToHide;

        // Use this for initialization
        private void Start()
        {
            SetButtonCallback(ButtonHide, ToggleHide);

            ToggleObjectsToShow(false);
        }

        private void ToggleHide()
        {
            bool visible = ToggleObjectsToHide();

            ToggleObjectsToShow(!visible);

            SetButtonListVisibility(visible);
        }

        /// <summary>
        /// The first non-null object decides the new state for all of them, so a mixed set becomes
        /// uniform. Example: first active and second inactive gives both inactive and returns
        /// false. If there is no non-null object, it returns false.
        /// </summary>
        private bool ToggleObjectsToHide()
        {
            bool visible = false;

            bool findTopValue = true;

            foreach (GameObject gameObject in ObjectsToHide)
            {
                if (gameObject != null)
                {
                    if (findTopValue)
                    {
                        visible = !gameObject.activeSelf;
                        findTopValue = false;
                    }

                    gameObject.SetActive(visible);
                }
            }
            return visible;
        }

        private void ToggleObjectsToShow(bool setVisible)
        {
            foreach (GameObject gameObject in ObjectsToShow)
            {
                if (gameObject != null)
                {
                    gameObject.SetActive(setVisible);
                }
            }
        }

        private void SetButtonListVisibility(bool setVisible)
        {
            foreach (GameObject gameObject in ButtonListsToHide)
            {
                if (gameObject != null)
                {
                    CheatCommandAdaptor[] adaptors = gameObject.GetComponentsInChildren<CheatCommandAdaptor>(true);
                    // A list stays hidden while it has no CheatCommandAdaptor, counting inactive
                    // children too, even when the first group is shown.
                    bool visible = setVisible && adaptors.Length > 0;
                    gameObject.SetActive(visible);
                }
            }
        }
    }
}
