using IxlaRia;
using BravoNor.Game;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Extends/customizes IxlaRia's AddFriendView without changing the Model.
    /// Heroes must override (react to) the InvalidFriendAddedSignal if it wants specific behaviors (like sounds).
    /// </summary>
    public class HeroesAddFriendView : View
    {
        public AddFriendView AddFriendView;
        public string InvalidNameEnteredSoundSignal;

        protected override void Awake()
        {
            base.Awake();

            // Adds the keyboard workaround to the name field and routes text change and end edit
            // to the IxlaRia handlers.
            UnityInputKeyboardDismissWorkaround.AddComponentToInputField(AddFriendView.NameEntryInput,
                AddFriendView.OnNameTextChanged, AddFriendView.OnEndEdit);
        }
    }

    public class HeroesAddFriendMediator : Mediator
    {
        [Inject]
        public HeroesAddFriendView View { private get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        public override void OnRegister()
        {
            View.AddFriendView.OnInvalidFriendAddedSignal.AddListener(HandleInvalidNameEntered);
        }

        public override void OnRemove()
        {
            View.AddFriendView.OnInvalidFriendAddedSignal.RemoveListener(HandleInvalidNameEntered);
        }

        private void HandleInvalidNameEntered()
        {
            // The inspector string names the sound; an invalid friend name plays it and does
            // nothing else.
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(View.InvalidNameEnteredSoundSignal));
        }
    }
}
