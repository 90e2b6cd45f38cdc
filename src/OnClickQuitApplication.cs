/*
 * Quits the application whenever this object receives a pointer click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnClickQuitApplication : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Application.Quit();
    }
}
