/*
 * Subclasses the Facebook friends-info request so that each page response, before reaching the
 * caller's callback, first dispatches an AUTHENTICATING Nexus status through the injected
 * UpdateNexusStatusSignal.
 */
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using SimpleJSON;
using IxlaRia;

namespace NimbleCommands
{
    public class CheatTestFBFriendsSignal : NimbleFacebookRequestFriendsInfoSignal {}

    public class CheatTestFBFriendsCommand : NimbleFacebookRequestFriendsInfoCommand
    {
        [Inject]
        public IxlaRia.UpdateNexusStatusSignal NexusStateChangedSignal { private get; set; }

        protected override void RequestFriendsInfo(int pageOffset, NimbleBridge_Facebook2.RequestCallback callback)
        {
            // The base request runs unchanged and only its callback is wrapped; data and error
            // pass through untouched after the status dispatch.
            base.RequestFriendsInfo(pageOffset, delegate(JSONNode data, NimbleBridge_Error response)
            {
                NimbleBridge_NexusService.StatusInfo inProgressInfo =
                    IxlaRia.NimbleNexusUtilities.CreateNexusStatusInfo(NimbleBridge_NexusService.StatusInfo.Status.AUTHENTICATING, false, false);
                NexusStateChangedSignal.Dispatch(inProgressInfo);

                callback(data, response);
            });
        }
   }
}
