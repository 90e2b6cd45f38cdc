/*
 * Builds a ScreenRequest for a LoadableScreen, names it, creates its root GameObject under the
 * injected context view and copies the screen config's fade flag.
 */
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Common
{
    public class ScreenRequestFactory
    {
        [Inject( ContextKeys.CONTEXT_VIEW )]
        public GameObject ContextView
        {
            private get;
            set;
        }

        public virtual ScreenRequest CreateScreen( LoadableScreen screen )
        {
            string name = screen.GetName() ?? "UnknownScreenName";
        
            ScreenRequest request = new ScreenRequest
            {
                Request = screen,
                Name = name,
                ContextView = ContextView  
            };
            // Must follow the initializer, because root creation parents the new object under
            // ContextView, which is only assigned there.
            request.CreateRootGameObject( name );
            request.HasFade = screen.ScreenConfig.UseFade;

            return request;
        }
    }
}
