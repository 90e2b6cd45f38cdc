/*
 * Shows a rotating spinner after a delay and fades it in and out. Show moves the state from Hidden
 * to InitialDelay, the state becomes Showing once the delay passes, and Hide returns it to Hidden.
 * A Hide during the delay stops the fade-in, because the coroutine checks the state again after
 * waiting.
 */
using System.Collections;
using UnityEngine;
using Color = UnityEngine.Color;

namespace BravoNor.Game
{
    public class MulliganSpinnerView : MonoBehaviour
    {
        private enum SpinnerState
        {
            Hidden,
            InitialDelay,
            Showing
        }
        public SpriteRenderer Graphic;

        public float DelayBeforeShowing = 1f;
        public float FadeTime = 0.25f;
        public float RotationSpeed = -100f;

        private SpinnerState CurrentState;

        public void Awake()
        {
            // Make sure the graphic start transparent
            ResetGraphic();
        }

        private void ResetGraphic()
        {
            // The graphic starts inactive and fully transparent, so the first fade-in goes from
            // alpha 0 to 1.
            Graphic.gameObject.SetActive(false);
            Color graphicColor = Graphic.color;
            graphicColor.a = 0;
            Graphic.color = graphicColor;
        }

        public void Show()
        {
            // Only show if we are currently hidden
            if (CurrentState == SpinnerState.Hidden)
            {
                CurrentState = SpinnerState.InitialDelay;
                StartCoroutine(DelayThenAnimateIn());
            }
        }

        private IEnumerator DelayThenAnimateIn()
        {
            yield return new WaitForSeconds(DelayBeforeShowing);
            if (CurrentState == SpinnerState.InitialDelay)
            {
                CurrentState = SpinnerState.Showing;
                Graphic.gameObject.SetActive(true);
                LeanTween.alpha(Graphic.gameObject, 1f, FadeTime);
            }
        }

        public void Hide()
        {
            if (CurrentState == SpinnerState.Showing)
            {
                LTDescr descr = LeanTween.alpha(Graphic.gameObject, 0f, FadeTime);
                // After the fade-out, the whole spinner object is deactivated, not just the
                // graphic.
                descr.onComplete = Disable;
            }
            CurrentState = SpinnerState.Hidden;
        }

        private void Disable()
        {
            gameObject.SetActive(false);
            return;
        }

        public void Update()
        {
            // RotationSpeed is in degrees per second about the z axis: at -100 and 60 frames a
            // second, each frame turns about -1.7 degrees.
            Graphic.transform.Rotate(Vector3.forward * Time.deltaTime * RotationSpeed);
        }
    }
}
