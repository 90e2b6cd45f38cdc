using BravoNor.Game;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace BravoNor.Common
{
    /// <summary>
    /// Plays ButtonClickEvent when the button on the same object is clicked. The event can be
    /// changed at any time; an empty event plays nothing.
    /// </summary>
    public class AudioEventOnButtonClick : View
    {
        public string ButtonClickEvent;

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        private Button Button;

        protected override void Start()
        {
            base.Start();
            Button = GetComponent<Button>();
            if (Button != null)
            {
                Button.onClick.AddListener(OnClick);
            }
        }

        protected override void OnDestroy()
        {
            if (Button != null)
            {
                Button.onClick.RemoveListener(OnClick);
            }
            base.OnDestroy();
        }

        private void OnClick()
        {
            if (!string.IsNullOrEmpty(ButtonClickEvent) && GenericSoundSignal != null)
            {
                GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(ButtonClickEvent));
            }
        }
    }
}
