/*
 * Simulates a drag on the touch screen for an automation request. StartDragAndDrop runs a
 * coroutine that begins a touch at the start point, moves it to the end point and ends it, waiting
 * half a second after each step. It then replies Pass through the controller and destroys only
 * this component, not its GameObject.
 */
using System.Collections;
using TouchScript;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using BravoNor.Core.Services;
using BravoNor.Progression;
using System.Collections.Generic;

namespace BravoNor.AutomationServer
{
    public class AutomationDragAndDropBehavior : MonoBehaviour
    {
        public void StartDragAndDrop(AutomationDragAndDropRequest request, AutomationServerController controller, Vector2 startPoint, Vector2 endPoint)
        {
            StartCoroutine(DragAndDropCoroutine(request, controller, startPoint, endPoint));
        }

        protected IEnumerator DragAndDropCoroutine(AutomationDragAndDropRequest request, AutomationServerController controller, Vector2 startPoint, Vector2 endPoint)
        {
            TouchManagerInstance touchManager = (TouchManagerInstance) TouchManager.Instance;
            ITouch touch = touchManager.INTERNAL_BeginTouch(startPoint);
            // Each injected change is followed by an Update call on the touch manager, so it is
            // handled before the wait starts.
            touchManager.Update();
            yield return new WaitForSeconds(0.5f);
            touchManager.INTERNAL_MoveTouch(touch.Id, endPoint);
            touchManager.Update();
            yield return new WaitForSeconds(0.5f);
            touchManager.INTERNAL_EndTouch(touch.Id);
            touchManager.Update();
            yield return new WaitForSeconds(0.5f);
            controller.HandleRequest(request, "Pass", string.Empty);
            Destroy(this);
        }
    }
}
