/*
 * Fills the name view once, on registration, with the user's persona display name when one is set,
 * and otherwise with the view's fallback text. It sets no listener for later changes.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class SocialNameDisplayMediator : Mediator
    {
        [Inject]
        public SocialNameDisplayView View { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        public override void OnRegister()
        {
            View.SetNameText(SocialService.IsUserPersonaDisplayNameSet()
                    ? SocialService.GetUserPersonaDisplayName()
                    : View.FallbackText
                );
        }
    }
}
