/*
 * Screen view that holds a container for identity entries and a load-profile button whose clicks
 * are forwarded through a Signal created in Awake. Callers fetch the container to add entries,
 * call ClearListItems to destroy them, and cannot force-close this screen.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    /*
        =============================================
        |   IdentityReconciliationMenuView
        =============================================
    */
    public class IdentityReconciliationMenuView : ScreenView
    {
        //
        //  Constructors
        //
        public IdentityReconciliationMenuView()
        {
        }

        //
        //  Strange MonoBehaviours
        //
        protected override void Awake()
        {
            base.Awake();

            // Signals
            OnLoadProfileButtonPressedSignal = new Signal();
            // Buttons
            ViewUtils.BindSignalToButton(LoadProfileButton, OnLoadProfileButtonPressedSignal);
        }

        protected override void OnDestroy()
        {
            // Buttons
            LoadProfileButton.onClick.RemoveAllListeners();

            base.OnDestroy();
        }

        public GameObject GetIdentityReconciliationListParent()
        {
            return (IdentitiesListContainer);
        }

        public void ClearListItems()
        {
            // Unity's Destroy is deferred to the end of the frame, so the children stay attached
            // until then and a child count read right after this call still includes them.
            for (int nIndex = (IdentitiesListContainer.transform.childCount - 1); nIndex >= 0; nIndex--)
            {
                GameObject.Destroy(IdentitiesListContainer.transform.GetChild(nIndex).gameObject);
            }
        }

        /// <summary>
        /// Returning false keeps this screen open when ScreenLoader.CloseAllScreenViews runs, and
        /// the screen stays in that loader's tracked list.
        /// </summary>
        public override bool CanForceClose()
        {
            return false;
        }

        //
        //  Variables
        //
        public GameObject IdentitiesListContainer;
        public Button LoadProfileButton;
        public Signal OnLoadProfileButtonPressedSignal;
    }
}
