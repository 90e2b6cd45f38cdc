/*
 * A screen view whose config carries the challenge state. It offers a setter for the info label
 * and a signal for the escape button.
 */
using IxlaRia;
using BravoNor.Common;
using BravoNor.UI;
using TMPro;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class ChallengeHoldingTankView : Common.ScreenView<ChallengeHoldingTankConfig>
    {
        public TextMeshProUGUI InfoLabel;

        public Signal OnEscapeButtonTapped = new Signal();

        public void EscapeButton()
        {
            OnEscapeButtonTapped.Dispatch();
        }

        public void SetInfoLabel(string infoLabel)
        {
            // The label is optional; when it is not assigned, the text is dropped.
            if (InfoLabel != null)
            {
                InfoLabel.text = infoLabel;
            }
        }
    }

    /// <summary>
    /// The mediator reads ChallengeState from this config through the view's GetContext.
    /// </summary>
    public class ChallengeHoldingTankConfig
    {
        public ChallengeState ChallengeState;
    }
}
