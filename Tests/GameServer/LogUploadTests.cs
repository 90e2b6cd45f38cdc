using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BravoNor.Application;
using BravoNor.Common;
using TMPro;
using UnityEngine.UI;
using Xunit;

namespace BravoNor.Tests.GameServer
{
    // The upload of a log file, in a build whose log history is on (a debug build), against the
    // log server's stand-in: the upload-log screen opened by ShowUploadLogScreenSignal, a previous
    // session's log picked there as the player picks it, sent by the program's own uploader.
    [Collection("EngineLoop")]
    public class LogUploadTests : IDisposable
    {
        private class DebugBuildDefines : DefineReader
        {
            public override bool IsDebug() { return true; }
        }

        private static readonly FieldInfo Defines = typeof(DefineReader).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static);

        private readonly StandIn StandIn = new StandIn();

        // A debug build's exception panel listens to the process's log and exception events from
        // the boot on. The device's process ends with the program; the test run's goes on, so its
        // listeners are taken off after the test, lest a later test's logged exception pause its time.
        private DebugGlobalExceptionHandlerView ExceptionPanel;

        public LogUploadTests()
        {
            Defines.SetValue(null, new DebugBuildDefines());
        }

        public void Dispose()
        {
            Defines.SetValue(null, new DefineReader());
            if (ExceptionPanel != null)
            {
                typeof(DebugGlobalExceptionHandlerView).GetMethod("RemoveListeners", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ExceptionPanel, null);
            }
            StandIn.Dispose();
        }

        [Fact]
        public void ALogPickedOnTheUploadScreenReachesTheLogServerAndTheScreenShowsWhereItWent()
        {
            using (var alice = new Program(StandIn, "alice"))
            {
                ExceptionPanel = UnityEngine.Object.FindObjectOfType<DebugGlobalExceptionHandlerView>();
                string contents = "[01-02 03:04:05][TEST][Info] a previous session's log\n";
                string log = Path.Combine(alice.Get<FilePaths>().GetHistoryLoggingPath(), "previous-session.txt");
                File.WriteAllText(log, contents);
                File.SetLastAccessTimeUtc(log, new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc));

                alice.Get<ShowUploadLogScreenSignal>().Dispatch();
                UploadLogView view = null;
                StandIn.RunFramesUntil(() => (view = UnityEngine.Object.FindObjectOfType<UploadLogView>()) != null && view.GetComponents<UploadLogViewMediator>().Length > 0);
                Button item = view.ItemContainer.GetComponentsInChildren<Button>()
                    .Single(button => button.GetComponentInChildren<TextMeshProUGUI>().text == "Previous:\nprevious-session");
                item.OnSubmit(null);
                StandIn.RunFramesUntil(() => view.StatusText.text != "Uploading...");

                Assert.StartsWith("Success!\n" + LogUploader.BASE_URL, view.StatusText.text);
                string id = view.StatusText.text.Substring(("Success!\n" + LogUploader.BASE_URL).Length);
                Assert.Equal(contents, StandIn.Server.UploadedLog(id));
            }
        }
    }
}
