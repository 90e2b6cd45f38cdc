/*
 * Widgets and button entry points for the manual challenge screen. InitiateChallenge sends the
 * opponent id text exactly as typed, and ToggleFaction sends a bare signal;
 * ManualChallengeMediator handles both. Awake attaches a keyboard dismiss workaround component to
 * the opponent id field after the base setup.
 */
using TMPro;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class ManualChallengeView : View
    {
        public InputField OpponentPersonaId;
        public TextMeshProUGUI MyPersonaIdLabel;
        public TextMeshProUGUI FactionLabel;
        public TextMeshProUGUI ErrorLabel;

        public Signal<string> OnChallengeInitiatedSignal = new Signal<string>();
        public Signal OnFactionToggledSignal = new Signal();

        //Called from prefab
        public void InitiateChallenge()
        {
            OnChallengeInitiatedSignal.Dispatch(OpponentPersonaId.text);
        }

        //Called from prefab
        public void ToggleFaction()
        {
            OnFactionToggledSignal.Dispatch();
        }

        protected override void Awake()
        {
            base.Awake();
            UnityInputKeyboardDismissWorkaround.AddComponentToInputField(OpponentPersonaId);
        }
    }
}
