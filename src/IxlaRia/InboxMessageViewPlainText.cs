/*
 * Shows a message's title, body and one chosen image, passing both the plain and the TextMeshPro
 * label to ViewUtils.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace IxlaRia
{
    public class InboxMessageViewPlainText : InboxMessageViewBase
    {
        public Text TitleText;
        public TextMeshProUGUI TitleTextTMPro;

        public Text MessageText;
        public TextMeshProUGUI MessageTextTMPro;

        public DynamicImage DynamicImage;

        public string DynamicImageID; // messages could have more than 1 dynamic image, so we have to specify which to show here

        public InboxMessageViewPlainText() { }

        public override void SetData(InboxRecord record)
        {
            // A missing title or body field becomes an empty string rather than an error.
            ViewUtils.SetTextOrTextMeshProText(TitleText, TitleTextTMPro, record.Content.Text.GetTextField(InboxMessageFields.TextFieldTitle, string.Empty));
            ViewUtils.SetTextOrTextMeshProText(MessageText, MessageTextTMPro, record.Content.Text.GetTextField(InboxMessageFields.TextFieldBody, string.Empty));
            
            if(record.Content.Images.Count > 0)
            {
                // If the record has images but none under DynamicImageID, an empty URL is handed
                // to SetDynamicImage; records without images skip the image step entirely.
                string imageURL = record.Content.Images.GetTextField(DynamicImageID, string.Empty);
                ViewUtils.SetDynamicImage(DynamicImage, imageURL);
            }

            base.SetData(record);
        }
    }
}
