using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.AutomationServer
{
    /// <summary>
    /// Captures the screen at the end of every frame while TakeScreenshots is set. When the flag
    /// is cleared it answers the stop request with the count captured and removes itself.
    /// </summary>
    public class AutomationCheatContinuousScreenshotBehavior : MonoBehaviour
    {
        public static bool TakeScreenshots;

        public static List<Texture2D> Screenshots;

        public void StartContinuousScreenshots(AutomationCheatRequest request, AutomationServerController controller)
        {
            TakeScreenshots = true;
            Screenshots = new List<Texture2D>();
            StartCoroutine(CaptureCoroutine(request, controller));
        }

        private IEnumerator CaptureCoroutine(AutomationCheatRequest request, AutomationServerController controller)
        {
            while (TakeScreenshots)
            {
                yield return new WaitForEndOfFrame();
                if (TakeScreenshots)
                {
                    var screenshot = new Texture2D(Screen.width, Screen.height);
                    screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
                    screenshot.Apply();
                    Screenshots.Add(screenshot);
                }
            }
            var stopRequest = new AutomationCheatRequest { Id = request.Id, Command = AutomationCheatCommandType.StopContinuousScreenshots, Type = AutomationRequestType.Cheat };
            controller.HandleRequest(stopRequest, "Pass", string.Empty);
            Destroy(this);
        }
    }
}
