using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Gives an InputField callbacks for being selected and for finishing an edit, so a view can react
/// to both.
/// </summary>
[RequireComponent(typeof(InputField))]
public class TextEntryComponent : MonoBehaviour,
	IEventSystemHandler,
	ISelectHandler
{
	//	See the code in PlayerChatView.cs for an example of how to use this component

	private InputField TextInputComponent;
	public System.Action OnTextInputSelectedAction;

	public System.Action OnTextInputDoneAction;

	// Use this for initialization
	void Start ()
	{
		// The onEndEdit listener is added in Start, so edits that end before Start runs are not
		// reported.
		TextInputComponent = GetComponent<InputField>();
		TextInputComponent.onEndEdit.AddListener(OnTextInputEndEdit);
	}

	public void OnSelect(BaseEventData eventData)
	{
		// A null action is skipped, so the callback is optional.
		if (OnTextInputSelectedAction != null)
		{
			OnTextInputSelectedAction();
		}
	}
	
	public void OnTextInputEndEdit(string args)
	{
		if (OnTextInputDoneAction != null)
		{
			OnTextInputDoneAction();
		}
	}
}
