/*
 * Extends Unity's Button with a tap signal, label and colour helpers, an optional colour and
 * Animator reset on enable, and long press. Pressing starts a coroutine that invokes OnLongPress
 * after LongPressDelay and, when repeat is on, again every LongPressRepeatDelay. Release, pointer
 * exit, cancel or deselect stop it. Only one long-press coroutine is tracked at a time. A long
 * press that fired can suppress the click raised on release.
 */
using System.Collections;
using BravoNor.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class HeroesButton : Button, ICancelHandler
    {
        public Image Image;

        public LocalizedTextSetter Label;

        public TextMeshProUGUI LabelGUI;

        public bool EnableResetButton = false;

        /* Long Press */
        [Header("Long Press")]
        public bool EnableLongPress = false;
        public float LongPressDelay = 1.000f;
        public float LongPressRepeatDelay = 1.000f;
        public bool EnableLongPressRepeat = false;
        public bool LongPressCancelsTap = true;

        [SerializeField]
        private ButtonClickedEvent BackingOnLongPress = new ButtonClickedEvent();

        public ButtonClickedEvent OnLongPress
        {
            get { return BackingOnLongPress; }
            set { BackingOnLongPress = value; }
        }

        /// <summary>
        /// Holds the running long-press enumerator so StopCoroutine can end that exact instance. It
        /// is null when none is running.
        /// </summary>
        private IEnumerator ActiveLongPressCoroutine = null;
        /// <summary>
        /// Set when a long press fires during the current press and cleared on the next pointer
        /// down. OnPointerClick reads it to drop the click that follows a long press.
        /// </summary>
        private bool LongPressTriggered = false;

        private Animator Animator;

        public strange.extensions.signal.impl.Signal TapSignal = new strange.extensions.signal.impl.Signal();

        /// <summary>
        /// Colours captured on the first reset and restored on later enables. They are nullable so
        /// "not captured yet" differs from any real colour.
        /// </summary>
        Color? OriginalButtonColor;
        Color? OriginalTextColor;
        protected override void OnEnable()
        {
            // Runs before base.OnEnable, so colours and Animator state are restored before the
            // button's normal enable handling.
            if(EnableResetButton)
            {
                ResetButton();
            }

            base.OnEnable();
        }

        /// <summary>
        /// Works only with an enabled Animator on the same object; otherwise it returns before
        /// capturing any colours. The first successful call just records the current colours. Later
        /// calls disable the Animator, put the recorded colours back, and assign a fresh copy of
        /// the controller, which resets its playback state so it starts cleanly rather than from
        /// the state left when disabled.
        /// </summary>
        private void ResetButton()
        {
            Animator = GetComponent<Animator>();

            if (Animator == null || !Animator.enabled) return;

            bool isButtonColorStored = (OriginalButtonColor.HasValue && Image != null);
            bool isTextColorStored = (OriginalTextColor.HasValue && LabelGUI != null);

            if (isButtonColorStored || isTextColorStored)
            {
                Animator.enabled = false;


                if (isButtonColorStored)
                {
                    Image.color = OriginalButtonColor.Value;

                }

                if (isTextColorStored)
                {
                    LabelGUI.color = OriginalTextColor.Value;
                }


                Animator.runtimeAnimatorController = Instantiate(Animator.runtimeAnimatorController);


                Animator.enabled = true;
            }

            if (!OriginalButtonColor.HasValue && Image != null)
            {
                OriginalButtonColor = Image.color;
            }

            if (!OriginalTextColor.HasValue && LabelGUI != null)
            {
                OriginalTextColor = LabelGUI.color;
            }
        }

        public void ClearTapListeners()
        {
            // Replaces the signal instead of removing listeners one by one. Any code still holding
            // the old signal keeps it and its listeners.
            TapSignal = new strange.extensions.signal.impl.Signal();
        }

        public void Tap()
        {
            TapSignal.Dispatch();
        }

        public void SetLabel(string labelLocalizationKey)
        {
            if(Label != null)
            {
                Label.SetKey(labelLocalizationKey);
            }
        }

        public void SetColor(Color color)
        {
            if(Image != null)
            {
                Image.color = color;
            }
        }

        #region Long Press
        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);

            // Stopping first means a second press never leaves an earlier timer running alongside
            // the new one.
            StopLongPressCoroutine();
            LongPressTriggered = false;

            if (EnableLongPress)
            {
                if (EnableLongPressRepeat)
                {
                    ActiveLongPressCoroutine = StartLongPressCoroutineRepeating(LongPressDelay, LongPressRepeatDelay);
                    StartCoroutine(ActiveLongPressCoroutine);
                }
                else
                {
                    ActiveLongPressCoroutine = StartLongPressCoroutine(LongPressDelay);
                    StartCoroutine(ActiveLongPressCoroutine);
                }
            }
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            StopLongPressCoroutine();
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            StopLongPressCoroutine();
        }

        public void OnCancel(BaseEventData eventData)
        {
            StopLongPressCoroutine();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
            StopLongPressCoroutine();
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // All three conditions must hold to drop the click. LongPressTriggered stays set until
            // the next press, so the click raised on this release is swallowed.
            if (EnableLongPress && LongPressCancelsTap && LongPressTriggered)
            {
                return;
            }

            base.OnPointerClick(eventData);
        }

        /// <summary>
        /// Fires after the initial delay and then every repeat delay until stopped. With delays of
        /// 1 and 0.5, it fires at 1.0, 1.5, 2.0 seconds and so on while held. WaitForSeconds
        /// follows scaled time.
        /// </summary>
        private IEnumerator StartLongPressCoroutineRepeating(float initialDelay, float repeatDelay)
        {
            yield return new WaitForSeconds(initialDelay);

            TriggerLongPress();

            while (true)
            {
                yield return new WaitForSeconds(repeatDelay);

                TriggerLongPress();
            }
        }

        private IEnumerator StartLongPressCoroutine(float initialDelay)
        {
            yield return new WaitForSeconds(initialDelay);

            TriggerLongPress();
        }

        private void StopLongPressCoroutine()
        {
            if (ActiveLongPressCoroutine != null)
            {
                StopCoroutine(ActiveLongPressCoroutine);
                ActiveLongPressCoroutine = null;
            }
        }

        private void TriggerLongPress()
        {
            // While the button is inactive or not interactable, nothing fires and
            // LongPressTriggered stays false, so a later click is not suppressed. A repeating
            // coroutine keeps ticking and retries at the next interval.
            if (!this.IsActive() || !this.IsInteractable()) return;

            OnLongPress.Invoke();
            LongPressTriggered = true;
        }
        #endregion
    }
}
