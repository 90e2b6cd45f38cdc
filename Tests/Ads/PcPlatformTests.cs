using BravoNor.Common;
using BravoNor.Origin;
using BravoNor.Tests.Social;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Ads
{
    // The PC platform, in the program's context: the boot's Origin steps, in the boot's
    // order, through the client OriginBinder binds. Origin grants no online access here, so the
    // entitlement check shows its refusal, the steps after it do not run, and the application quits
    // once the player dismisses it.
    [Collection("EngineLoop")]
    public class PcPlatformTests
    {
        private class OriginStepsSignal : Signal
        {
        }

        [Fact]
        public void WithoutOnlineAccessTheEntitlementCheckRefusesAndTheGameQuits()
        {
            using (var app = new AppStart())
            {
                app.Context.injectionBinder.Bind<OriginStepsSignal>().ToSingleton();
                app.Context.commandBinder.Bind<OriginStepsSignal>().InSequence()
                    .To<InitOriginCommand>()
                    .To<GetOriginSettingsCommand>()
                    .To<GetOriginLocale>()
                    .To<GetOriginProfileCommand>()
                    .To<CheckForOnlineEntitlementCommand>()
                    .To<ShowDrateDorUpsellCommand>();
                GenericErrorMessageBoxParameters shown = null;
                app.Get<ShowGenericErrorMessageBoxSignal>().AddListener(box => shown = box);
                // The boot launches the sound manager, started on its first frame, before its Origin
                // profile and entitlement steps.
                Assert.True(app.RunUntil(() => app.Context.injectionBinder.GetBinding<SoundManagerInterface>() != null));
                EngineLoop.Step();

                app.Get<OriginStepsSignal>().Dispatch();
                Assert.True(app.RunUntil(() => shown != null, 30));
                Assert.Equal("ORIGIN_ERROR_BANNED", shown.MessageText);
                shown.OnDialogDismissed();

                Assert.True(EngineLoop.QuitRequested);
                Assert.Equal(0, PlayerPrefs.GetInt("0.HasSeenUpsell", 0));
            }
        }
    }
}
