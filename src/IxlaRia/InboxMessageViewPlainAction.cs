/*
 * Adds one action button to the text message view. It shows the first action of the record and,
 * when pressed, dispatches InboxMessageActionSignal with the record and that action.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using TMPro;

namespace IxlaRia
{
    public class InboxMessageViewPlainAction : InboxMessageViewPlainText
    {
        public Button ActionButton;

        public Text ActionLabel;
        public TextMeshProUGUI ActionLabelTMPro;

        public Text ActionDescription;
        public TextMeshProUGUI ActionDescriptionTMPro;

        [Inject]
        public InboxMessageActionSignal InboxMessageActionSignal { get; set; }

        public InboxMessageViewPlainAction() { }

        public override void SetData(InboxRecord record)
        {
            // Only the first action is used. With null or empty actions the button is hidden, and
            // the listener that indexes Actions[0] is attached only when an action exists.
            if (record.Content.Actions != null && record.Content.Actions.GetLength(0) > 0)
            {
                InboxAction action = record.Content.Actions[0];

                ViewUtils.SetTextOrTextMeshProText(ActionLabel, ActionLabelTMPro, action.Label);
                ViewUtils.SetTextOrTextMeshProText(ActionDescription, ActionDescriptionTMPro, action.Description);

                if (ActionButton != null)
                {
                    ActionButton.onClick.AddListener(OnActionButtonPressed);
                }
            }
            else
            {
                ViewUtils.SetActiveSafe(ActionButton, false);
            }

            // This is called last, so the base chain fills in the title, body and image and stores
            // Record, which OnActionButtonPressed reads.
            base.SetData(record);
        }

        public void OnActionButtonPressed()
        {
            InboxMessageActionSignal.Dispatch(Record, Record.Content.Actions[0]);
        }
    }
}
