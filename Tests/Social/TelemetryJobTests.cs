using System.Linq;
using BravoNor.Common;
using LanroNix.Copernicus;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Social
{
    [Collection("EngineLoop")]
    public class TelemetryJobTests
    {
        // The start's session row, in the session the game is in, names the signed-in player, the
        // launch and the screen; the rows not yet sent are saved when the app quits.
        [Fact]
        public void TheStartsSessionRowNamesThePlayerLaunchAndScreenAndIsSavedAtQuit()
        {
            using (var app = new AppStart())
            {
                Assert.True(app.RunUntil(() => app.Get<CopernicusClient>().IsInitialized()));
                app.RunUntil(() => false, 30);
                var persistor = app.Get<IPersistor>();
                string session = app.Get<SessionInfoProvider>().GetSessionID();

                EngineLoop.Shutdown();

                var rows = JArray.Parse(persistor.Load(Copernicus.QUEUE_NAME));
                var start = rows.Single(row => (string)row["Table"] == "SessionStart" && (string)row["Payload"]["SessionID"] == session)["Payload"];
                Assert.Equal("1001", (string)start["PlayerID"]);
                Assert.Equal("Standard", (string)start["LaunchType"]);
                Assert.Equal(Screen.width + "x" + Screen.height, (string)start["Resolution"]);
            }
        }

        // Coming back to the app starts a new session, with a foreground session row, only after
        // five minutes or more away; a shorter absence keeps the session.
        [Fact]
        public void ComingBackAfterFiveMinutesStartsAForegroundSessionAndSoonerKeepsTheSession()
        {
            using (var app = new AppStart())
            {
                Assert.True(app.RunUntil(() => app.Get<CopernicusClient>().IsInitialized()));
                app.RunUntil(() => false, 30);
                var sessions = app.Get<SessionInfoProvider>();
                string first = sessions.GetSessionID();

                app.Get<BravoNor.Application.AppGainedFocusSignal>().Dispatch(299f);
                Assert.Equal(first, sessions.GetSessionID());
                app.Get<BravoNor.Application.AppGainedFocusSignal>().Dispatch(300f);
                string second = sessions.GetSessionID();
                Assert.NotEqual(first, second);

                var persistor = app.Get<IPersistor>();
                EngineLoop.Shutdown();
                var rows = JArray.Parse(persistor.Load(Copernicus.QUEUE_NAME));
                Assert.Equal("Foreground", (string)rows.Single(row => (string)row["Table"] == "SessionStart" && (string)row["Payload"]["SessionID"] == second)["Payload"]["LaunchType"]);
            }
        }
    }
}
