using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Launcher;
using BravoNor.Tests.Game;
using BravoNor.Tutorial;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Battle.Client
{
    // A screen's tutorial as the app context runs it when the screen is ready to show: the view
    // is counted, the tutorial overlays the screen from the view its trigger asks for, and a
    // once-per-user tutorial is recorded on the user and not shown again.
    [Collection("EngineLoop")]
    public class TutorialTests : AppScene
    {
        [Fact]
        public void AOncePerUserTutorialShowsOnItsTriggerViewAndNeverAgain()
        {
            var app = AutomatedGame.StartApp().injectionBinder;
            var screen = new GameObject("TeamBuilder");
            var trigger = screen.AddComponent<TutorialOnNotSeenTriggerComponent>();
            trigger.TutorialViewPath = "Prefabs/UI/Tutorial/TeamBuilderTutorial";
            trigger.TriggerCount = 2;
            trigger.TutorialTag = UserTag.HasSeenTeamBuilderTutorial;
            trigger.SeenLimit = TutorialSeenLimit.OncePerUser;
            int shown = 0;
            app.GetInstance<ShowTutorialSignal>().AddListener(request => shown++);
            var screens = app.GetInstance<ScreenLoader>();

            var shownAfterEachView = new int[3];
            for (int view = 0; view < 3; view++)
            {
                app.GetInstance<ReadyToShowScreenSignal>().Dispatch(new ScreenRequest { Name = "TeamBuilder", RootGameObject = screen });
                for (int frame = 0; frame < 30; frame++)
                    EngineLoop.Step();
                shownAfterEachView[view] = shown;
            }

            Assert.Equal(new[] { 0, 1, 1 }, shownAfterEachView);
            Assert.Equal("Tutorial", screens.GetTopScreen().Name);
            Assert.Equal(1, app.GetInstance<UserService>().GetTagValue(UserTag.HasSeenTeamBuilderTutorial));
        }
    }
}
