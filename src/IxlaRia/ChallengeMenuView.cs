/*
 * Presents the challenge menu: it raises a signal for each of its four buttons and lays out the
 * screen for whichever ChallengeMenuState the mediator passes in. Each state sets the active flag
 * of every button and message object explicitly, then writes localized strings into the title and
 * speech bubbles through ILocalizer, and finally dispatches OnChallengeMenuStateShownSignal.
 * Opponent holds the friend record given to SetOpponent, which the mediator reads when sending an
 * invite.
 */
using strange.extensions.signal.impl;
using NimbleCommands;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    public class ChallengeMenuView : ScreenView
    {
        /// <summary>
        /// PreparingToChallenge is the zero value, so an unset ChallengeMenuState field reads as
        /// it.
        /// </summary>
        public enum ChallengeMenuState
        {
            PreparingToChallenge,
            WaitingForOpponentToAccept,
            OpponentDeclined,
            InvitationCancelled,
            ReceivedChallenge,
            BothAccepted,
        }

        [Inject]
        public ILocalizer Localizer { get; set; }

        public Button AcceptButton;
        public Button CancelButton;
        public Button SendChallengeButton;
        public Button DeclineChallengeButton;
        public TextMeshProUGUI TitleText;
        public Text PlayerNameText;
        public Text OpponentNameText;
        public TextMeshProUGUI MessageWaitingForText;
        public TextMeshProUGUI MessageLoadingGameText;
        public GameObject MessageLocalPlayerBubble;
        public GameObject MessageOpponentBubble;
        public TextMeshProUGUI MessageLocalPlayerBubbleText;
        public TextMeshProUGUI MessageOpponentBubbleText;

        /// <summary>
        /// Button clicks reach listeners only through these signals; Awake wires the buttons to
        /// them.
        /// </summary>
        public Signal OnAcceptButtonClickedSignal = new Signal();
        public Signal OnCancelButtonClickedSignal = new Signal();
        public Signal OnSendChallengeButtonClickedSignal = new Signal();
        public Signal OnDeclineChallengeButtonClickedSignal = new Signal();
        /// <summary>
        /// No button is bound to this one in Awake, so it fires only when something else dispatches
        /// it.
        /// </summary>
        public Signal OnForceInstantDeclineChallengeSignal = new Signal();
        /// <summary>
        /// Dispatched at the end of ShowChallengeMenuState with the state just displayed.
        /// </summary>
        public Signal<ChallengeMenuState> OnChallengeMenuStateShownSignal = new Signal<ChallengeMenuState>();

        /// <summary>
        /// Read by the mediator for the invite's PersonaId; unset until SetOpponent runs.
        /// </summary>
        public FriendRecord Opponent;

        protected override void Awake()
        {
            base.Awake();

            // Each button is bound to its signal once here; the mediator subscribes to these
            // signals in OnRegister.
            ViewUtils.BindSignalToButton(AcceptButton, OnAcceptButtonClickedSignal);
            ViewUtils.BindSignalToButton(CancelButton, OnCancelButtonClickedSignal);
            ViewUtils.BindSignalToButton(SendChallengeButton, OnSendChallengeButtonClickedSignal);
            ViewUtils.BindSignalToButton(DeclineChallengeButton, OnDeclineChallengeButtonClickedSignal);
        }

        protected override void OnDestroy()
        {
            // Removes every onClick listener from the four buttons before the base teardown.
            AcceptButton.onClick.RemoveAllListeners();
            CancelButton.onClick.RemoveAllListeners();
            SendChallengeButton.onClick.RemoveAllListeners();
            DeclineChallengeButton.onClick.RemoveAllListeners();
            base.OnDestroy();
        }

        /// <summary>
        /// Expects a non-null opponent because its DisplayName is read immediately.
        /// </summary>
        public void SetOpponent(FriendRecord opponent)
        {
            this.Opponent = opponent;
            ShowOpponentPlayer(opponent.DisplayName);
        }

        public void ShowLocalPlayer(string displayName)
        {
            this.PlayerNameText.text = displayName;
        }

        public void ShowOpponentPlayer(string displayName)
        {
            this.OpponentNameText.text = displayName;
        }

        /// <summary>
        /// Every branch sets all four buttons and all four message objects, so visibility never
        /// depends on the previous layout; text is different, as BothAccepted shows.
        /// </summary>
        public void ShowChallengeMenuState(ChallengeMenuState state)
        {
            switch (state)
            {
                // Only PreparingToChallenge and ReceivedChallenge set the title, so later states
                // keep whichever of those two titles was written last.
                case ChallengeMenuState.PreparingToChallenge:
                    {
                        this.AcceptButton.gameObject.SetActive(false);
                        this.CancelButton.gameObject.SetActive(true);
                        this.SendChallengeButton.gameObject.SetActive(true);
                        this.DeclineChallengeButton.gameObject.SetActive(false);
                        this.MessageWaitingForText.gameObject.SetActive(false);
                        this.MessageLoadingGameText.gameObject.SetActive(false);
                        this.MessageLocalPlayerBubble.gameObject.SetActive(false);
                        this.MessageOpponentBubble.gameObject.SetActive(false);
                        ViewUtils.SetTextMeshProText(this.TitleText, this.Localizer.GetLocalizedStringSafe(LocalizationConfigKey.ChallengeLocalTitle));
                        break;
                    }
                case ChallengeMenuState.WaitingForOpponentToAccept:
                    {
                        this.AcceptButton.gameObject.SetActive(false);
                        this.CancelButton.gameObject.SetActive(true);
                        this.SendChallengeButton.gameObject.SetActive(false);
                        this.DeclineChallengeButton.gameObject.SetActive(false);
                        this.MessageWaitingForText.gameObject.SetActive(true);
                        this.MessageLoadingGameText.gameObject.SetActive(false);
                        this.MessageLocalPlayerBubble.gameObject.SetActive(true);
                        this.MessageOpponentBubble.gameObject.SetActive(false);
                        // Both bubble texts are written although only the local bubble is visible;
                        // BothAccepted writes no text, so when it follows this state its two
                        // visible bubbles show these ChallengeLocal strings.
                        ViewUtils.SetTextMeshProText(this.MessageLocalPlayerBubbleText, this.Localizer.GetLocalizedStringSafe(LocalizationConfigKey.ChallengeLocalPlayerReadyBubble));
                        ViewUtils.SetTextMeshProText(this.MessageOpponentBubbleText, this.Localizer.GetLocalizedStringSafe(LocalizationConfigKey.ChallengeLocalOpponentReadyBubble));
                        break;
                    }
                case ChallengeMenuState.ReceivedChallenge:
                    {
                        this.AcceptButton.gameObject.SetActive(true);
                        this.CancelButton.gameObject.SetActive(false);
                        this.SendChallengeButton.gameObject.SetActive(false);
                        this.DeclineChallengeButton.gameObject.SetActive(true);
                        this.MessageWaitingForText.gameObject.SetActive(false);
                        this.MessageLoadingGameText.gameObject.SetActive(false);
                        this.MessageLocalPlayerBubble.gameObject.SetActive(false);
                        this.MessageOpponentBubble.gameObject.SetActive(true);
                        // The hidden local bubble also gets text, so a later BothAccepted has both
                        // bubbles filled with the ChallengeInvite strings.
                        ViewUtils.SetTextMeshProText(this.MessageLocalPlayerBubbleText, this.Localizer.GetLocalizedStringSafe(LocalizationConfigKey.ChallengeInvitePlayerReadyBubble));
                        ViewUtils.SetTextMeshProText(this.MessageOpponentBubbleText, this.Localizer.GetLocalizedStringSafe(LocalizationConfigKey.ChallengeInviteOpponentReadyBubble));
                        ViewUtils.SetTextMeshProText(this.TitleText, this.Localizer.GetLocalizedStringSafe(LocalizationConfigKey.ChallengeInviteTitle));
                        break;
                    }
                // Shows both bubbles and the loading text but writes no strings, relying on the
                // previous state for bubble contents.
                case ChallengeMenuState.BothAccepted:
                    {
                        this.AcceptButton.gameObject.SetActive(false);
                        this.CancelButton.gameObject.SetActive(true);
                        this.SendChallengeButton.gameObject.SetActive(false);
                        this.DeclineChallengeButton.gameObject.SetActive(false);
                        this.MessageWaitingForText.gameObject.SetActive(false);
                        this.MessageLoadingGameText.gameObject.SetActive(true);
                        this.MessageLocalPlayerBubble.gameObject.SetActive(true);
                        this.MessageOpponentBubble.gameObject.SetActive(true);
                        break;
                    }
                // The local bubble stays visible with its earlier text while only the opponent
                // bubble is rewritten to the declined string.
                case ChallengeMenuState.OpponentDeclined:
                    {
                        this.AcceptButton.gameObject.SetActive(false);
                        this.CancelButton.gameObject.SetActive(true);
                        this.SendChallengeButton.gameObject.SetActive(false);
                        this.DeclineChallengeButton.gameObject.SetActive(false);
                        this.MessageWaitingForText.gameObject.SetActive(false);
                        this.MessageLoadingGameText.gameObject.SetActive(false);
                        this.MessageLocalPlayerBubble.gameObject.SetActive(true);
                        this.MessageOpponentBubble.gameObject.SetActive(true);
                        ViewUtils.SetTextMeshProText(this.MessageOpponentBubbleText, this.Localizer.GetLocalizedStringSafe(LocalizationConfigKey.ChallengeInviteOpponentDeclined));
                        break;
                    }
                // Same layout as OpponentDeclined except that the local bubble is hidden; it uses
                // the same ChallengeInviteOpponentDeclined key.
                case ChallengeMenuState.InvitationCancelled:
                    {
                        this.AcceptButton.gameObject.SetActive(false);
                        this.CancelButton.gameObject.SetActive(true);
                        this.SendChallengeButton.gameObject.SetActive(false);
                        this.DeclineChallengeButton.gameObject.SetActive(false);
                        this.MessageWaitingForText.gameObject.SetActive(false);
                        this.MessageLoadingGameText.gameObject.SetActive(false);
                        this.MessageLocalPlayerBubble.gameObject.SetActive(false);
                        this.MessageOpponentBubble.gameObject.SetActive(true);
                        ViewUtils.SetTextMeshProText(this.MessageOpponentBubbleText, this.Localizer.GetLocalizedStringSafe(LocalizationConfigKey.ChallengeInviteOpponentDeclined));
                        break;
                    }
            }

            // Runs after the switch, so listeners see the new layout; it would also fire for a
            // value outside the cases, with nothing changed.
            OnChallengeMenuStateShownSignal.Dispatch(state);
        }
    }
}
