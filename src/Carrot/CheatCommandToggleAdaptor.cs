/*
 * Extends the command adaptor with a second button that turns an active cheat off. Activating
 * swaps to the deactivation button. Pressing that button swaps back and asks the manager's command
 * database to deactivate the command by Key.
 */
using UnityEngine;

namespace Carrot
{
    public class CheatCommandToggleAdaptor : CheatCommandAdaptor
    {
        public GameObject DeactivationTextView;
        public GameObject DeactivationButton;

        public override void Start()
        {
            base.Start();

            SetButtonCallback(DeactivationButton, OnCheatDeactivation);
        }

        /// <summary>
        /// Also shows the command's name on the deactivation text; other data is only passed on to
        /// the base.
        /// </summary>
        public override void SetData(object data)
        {
            if (data is CheatCommandBase)
            {
                CheatCommandBase command = data as CheatCommandBase;

                SetTextDisplay(DeactivationTextView, command.Name);
            }

            base.SetData(data);
        }

        protected override void OnCheatActivation()
        {
            ShowActive(true);

            base.OnCheatActivation();
        }

        protected virtual void OnCheatDeactivation()
        {
            ShowActive(false);

            DoDeactivate();
        }

        protected void DoDeactivate()
        {
            if (SingletonMonoBehaviour<CarrotCheatManager>.Exists)
            {
                SingletonMonoBehaviour<CarrotCheatManager>.Instance.CommandDatabase.Deactivate(Key);
            }
        }

        /// <summary>
        /// Only one of the two buttons is active at a time; both references must be assigned.
        /// </summary>
        protected void ShowActive(bool active)
        {
            ActivationButton.SetActive(!active);
            DeactivationButton.SetActive(active);
        }
    }
}
