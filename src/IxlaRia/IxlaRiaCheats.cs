/*
 * Builds a debug cheat menu under the "IxlaRiaTestMain" domain tag, with Nexus State, Identity,
 * Facebook, Google and Persona groups. The base class calls SubscribeCheats only once the cheat
 * manager exists, and removes the same tag's commands on destroy. Each handler ignores its string
 * argument. It then does one of three things: dispatches an injected signal, calls the injected
 * wrapper, or builds a fake nexus status for listeners to react to. Injection must finish before
 * the base's Setup runs, because SubscribeCheats reads the config and the handlers use the
 * injected signals.
 */
using strange.extensions.context.api;
using Carrot;
using UnityEngine;
using strange.extensions.command.api;

namespace IxlaRia
{
    public class IxlaRiaCheats : IxlaRiaCheatsBase, IIxlaRiaCheats
    {
        /// <summary>
        /// Null until SubscribeCheats assigns the manager singleton; nothing else in this class
        /// reads it afterwards.
        /// </summary>
        protected CarrotCheatManager CheatManager;

        [Inject]
        public IIxlaRiaConfig IxlaRiaConfig { protected get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        [Inject]
        public UpdateNexusStatusSignal UpdateNexusStatusSignal { private get; set; }

        [Inject]
        public IdentityFakeConflictSignal IdentityFakeConflictSignal { private get; set; }

        [Inject]
        public GoogleSignInSignal GoogleSignInSignal { private get; set; }

        [Inject]
        public GoogleSignOutSignal GoogleSignOutSignal { private get; set; }

        [Inject]
        public LogoutFromFacebookSignalSuccessful LogoutFromFacebookSignalSuccessful { private get; set; }

        [Inject]
        public NimbleCommands.CheatTestFBFriendsSignal CheatTestFBFriendsSignal { private get; set; }
        
        protected override string GetDomainTag()
        {
            // The base class passes this same value to RemoveAll on destroy, so registration and
            // removal stay keyed alike.
            return "IxlaRiaTestMain";
        }

        protected override void SubscribeCheats()
        {

            CheatManager = SingletonMonoBehaviour<CarrotCheatManager>.Instance;

            // The static COPPA flag is only ever set to true here, never cleared, and is set
            // before any cheat is registered.
            if (IxlaRiaConfig.GetBool(GeneralConfigKey.SetUserCoppaCompliantAutomaticallyEnabled))
            {
                IxlaRiaUser.StaticIsCoppaCompliant = true;
            }


            // Main
            CheatCommandGroup main = CheatManager.OpenPath(GetDomainTag(), "IxlaRia");

            // Nexus
            CheatCommandGroup nexus = main.OpenPath("Nexus State");
            // The four nexus commands differ only in the Status value they pass; both trailing
            // boolean arguments are false in every one.
            nexus.Add(CheatCommand<string>.Create("Unavailable", CommandNexusState_Unavailable));
            nexus.Add(CheatCommand<string>.Create("Offline", CommandNexusState_Offline));
            nexus.Add(CheatCommand<string>.Create("Authenticating", CommandNexusState_Authenticating));
            nexus.Add(CheatCommand<string>.Create("Ready", CommandNexusState_Ready));

            // Identity
            CheatCommandGroup identity = main.OpenPath("Identity");
            identity.Add(CheatCommand<string>.Create("Show Identity Info", CommandShowIdentityInfo));
            identity.Add(CheatCommand<string>.Create("Fake Persona Conflict", FakePersonaConflict));
            identity.Add(CheatCommand<string>.Create("Fake Corrupt Conflict", FakeCorruptConflict));

            // Facebook
            CheatCommandGroup facebook = main.OpenPath("Facebook");
            facebook.Add(CheatCommand<string>.Create("Login", CommandFBLoginTest));
            facebook.Add(CheatCommand<string>.Create("Logout", CommandFBLogoutTest));
            facebook.Add(CheatCommand<string>.Create("Fake Logout from Facebook", LogoutFromFacebookTest));
			facebook.Add(CheatCommand<string>.Create("Load Personas while Nexus Auth" , CommandFBFriendsTest));

            // Google
            CheatCommandGroup google = main.OpenPath("Google");
            google.Add(CheatCommand<string>.Create("Google Login", GoogleSignInTest));
            google.Add(CheatCommand<string>.Create("Google Logout", GoogleSignOutTest));

            // Persona
            CheatCommandGroup persona = main.OpenPath("Persona");
            persona.Add(CheatCommand<string>.Create("Simple Persona", CommandStartPersonaTest));
            persona.Add(CheatCommand<string>.Create("Set Default Persona Name", CommandResetPersona));
        }

        private void CommandNexusState_Unavailable(string data)
        {
            // The status is built locally and dispatched through the same signal a real status
            // change would use, so subscribers cannot tell the forced state from a genuine one.
            NimbleBridge_NexusService.StatusInfo statusInfo = NimbleNexusUtilities.CreateNexusStatusInfo(
                NimbleBridge_NexusService.StatusInfo.Status.UNAVAILABLE, false, false);
            UpdateNexusStatusSignal.Dispatch(statusInfo);
        }

        private void CommandNexusState_Offline(string data)
        {
            NimbleBridge_NexusService.StatusInfo statusInfo = NimbleNexusUtilities.CreateNexusStatusInfo(
                NimbleBridge_NexusService.StatusInfo.Status.OFFLINE, false, false);
            UpdateNexusStatusSignal.Dispatch(statusInfo);
        }

        private void CommandNexusState_Authenticating(string data)
        {
            NimbleBridge_NexusService.StatusInfo statusInfo = NimbleNexusUtilities.CreateNexusStatusInfo(
                NimbleBridge_NexusService.StatusInfo.Status.AUTHENTICATING, false, false);
            UpdateNexusStatusSignal.Dispatch(statusInfo);
        }

        private void CommandNexusState_Ready(string data)
        {
            NimbleBridge_NexusService.StatusInfo statusInfo = NimbleNexusUtilities.CreateNexusStatusInfo(
                NimbleBridge_NexusService.StatusInfo.Status.READY, false, false);
            UpdateNexusStatusSignal.Dispatch(statusInfo);
        }

        private void FakePersonaConflict(string data)
        {
            // Dispatches a fixed two-identifier array; the first entry matches the one
            // FakeCorruptConflict sends and only the second differs.
            IdentityFakeConflictSignal.Dispatch( new string[] { "1000129938247", "1000127142938" });
        }

        private void FakeCorruptConflict(string data)
        {
            IdentityFakeConflictSignal.Dispatch(new string[] { "1000129938247", "1000167512956" });
        }

        private void LogoutFromFacebookTest(string data)
        {
            LogoutFromFacebookSignalSuccessful.Dispatch();
        }

		private void CommandFBFriendsTest( string data )
		{
			// The completion callback is empty, so the command's success or failure status is
			// dropped.
			CheatTestFBFriendsSignal.Dispatch( ( status ) => {} );
		}

        private void GoogleSignInTest( string data )
        {
            GoogleSignInSignal.Dispatch();
        }

        private void GoogleSignOutTest( string data )
        {
            GoogleSignOutSignal.Dispatch();
        }

        private void CommandFBLoginTest(string data)
        {
            IxlaRiaWrapper.LoginToFacebook();
        }

        private void CommandFBLogoutTest(string data)
        {
            IxlaRiaWrapper.LogoutOfFacebook();
        }

        private void CommandShowIdentityInfo(string data)
        {
            IxlaRiaWrapper.Cheat_DisplayIdentityInfo();
        }

        private void CommandStartPersonaTest(string data)
        {
            SimpleNimblePersonaTestScript();
        }

        private void CommandResetPersona(string data)
        {
            IxlaRiaWrapper.Cheat_ResetPersonaName();
        }

        private void SimpleNimblePersonaTestScript() 
        {
            Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            Debug.Log ("IxlaRiaTest Start.\n");
            Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");


            Debug.Log ("@@@@@ NimbleTest: Grabbing current persona.");

            // RequestPersona completes asynchronously, so the start banner is logged before any
            // result arrives.
            IxlaRiaWrapper.RequestPersona((bool success) =>
            {
                // A failed request returns silently, and nothing is logged for it.
                if(!success)
                {
                    return;
                }

                Debug.Log ("@@@@@ NimbleTest: Display current persona.");
                // Runs only after a successful request, so the cached persona shown is the one
                // just fetched.
                IxlaRiaWrapper.Cheat_DisplayCachedPersona();
            });
            return;
        }
    }
}
