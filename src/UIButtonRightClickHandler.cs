/*
 * Lets a right click on a Button invoke the Button's onClick listeners. If the object has no
 * Button, the component destroys itself in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIButtonRightClickHandler : MonoBehaviour, IPointerClickHandler
{
	Button Button;

	void Awake()
	{
		Button = GetComponent<Button>();

		if (Button == null)
		{
			Destroy(this);
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Right)
		{
			Button.onClick.Invoke();
		}
	}
}
