/*
 * A hint view whose Update refits the Background image around TextField every frame using
 * TextPadding, and whose Show fires EnterTrigger on the required Animator.
 */
namespace BravoNor.Game
{
    using BravoNor.Utilities;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Animator))]
    public class DoneButtonTextHintView : strange.extensions.mediation.impl.View
    {
        private Animator FtuiAnimator;
        
        public Image Background;

        public TextMeshProUGUI TextField;

        public float TextPadding = 0.5f;

        protected override void Start()
        {
            base.Start();
            // Show depends on Start having run, because the Animator is only fetched here.
            FtuiAnimator = GetComponent<Animator>();
        }

        public void Update()
        {
            BackgroundAdjuster.AdjustBackgroundRectTransform(Background, TextField, TextPadding);
        }

        public void Show()
        {
            FtuiAnimator.SetTrigger(DoneButtonFtuiTextAnimationParameter.EnterTrigger.Id);
        }
    }
}
