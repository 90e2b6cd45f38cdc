/*
 * The view holds which legal document it links to and signals clicks. The mediator builds the URL
 * from that document type and the current locale, then opens it.
 */
using SelviVik.SettingsScreen;
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{
    public class ViewLegalUrlButtonView : View
    {
        public LegalUrlBuilder.LegalWebDoc DocType;
        
        public Signal ButtonClickedSignal = new Signal();

        public void HandleButtonPress()
        {
            ButtonClickedSignal.Dispatch();
        }
    }

    public class ViewLegalUrlButtonViewMediator : Mediator
    {
        [Inject]
        public ViewLegalUrlButtonView View { private get; set; }
        
        [Inject]
        public LocaleProvider LocaleProvider { private get; set; }

        public override void OnRegister()
        {
            View.ButtonClickedSignal.AddListener(HandleButtonClick);
        }

        public override void OnRemove()
        {
            View.ButtonClickedSignal.RemoveListener(HandleButtonClick);
        }

        private void HandleButtonClick()
        {
            // The URL is built on each click, so the locale at click time is used rather than the
            // one at registration.
            string url = LegalUrlBuilder.GetLegalDocUrl(View.DocType, LocaleProvider);
            WebUtils.OpenURL(url);
        }
    }
}
