using BravoNor.Quests;
using strange.extensions.mediation.impl;

namespace BravoNor.HeadQuarters
{
    public class PlantHqViewElementMediator : Mediator
    {
        [Inject]
        public PlantHqViewElement View { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        public override void OnRegister()
        {
            // If the Zombie HQ has not been unlocked, the element is shown only when IsVisibleWhenZombieHqAvailable is false
            // If the Zombie HQ has been unlocked, the hide or show depends on the value of the IsVisibleWhenZombieHqAvailable variable
            bool isActive = FeatureUnlockUtils.IsZombieHqUnlocked() ? View.IsVisibleWhenZombieHqAvailable : !View.IsVisibleWhenZombieHqAvailable;
            // Visibility is set once at registration, so a later unlock is reflected only when the
            // view is registered again.
            View.gameObject.SetActive(isActive);
        }
    }
}
