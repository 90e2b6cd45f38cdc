using System;
using UnityEngine;
using UnityEngine.UI;

/*
 * This monobehavior exists to work around a unity bug. See the following links for background.
 * 
 * http://forum.unity3d.com/threads/input-field-commits-on-pause-on-android-without-touchscreenkeyboard.370220/
 * http://issuetracker.unity3d.com/issues/ios-inputfield-dot-text-is-being-deleted-after-dismissing-the-on-screen-keyboard
 * 
 * The issue is on applicationResume, Unity can call the onEndEdit and onValueChanged callbacks of the
 * inputfield, even though neither have actually happened; this ends in weird behavior in our case because
 * when onValueChanged occurs, we typically set the input to a valid value; but the callbacks are in a weird
 * order, causing the inputfield to be set to a valid value before Unity can set it to that weird value
 */
public class UnityInputKeyboardDismissWorkaround : MonoBehaviour 
{
	InputField Input;

	Action<string> OnValueChanged;
	Action<string> OnEndEdit;

	string CurrentText = string.Empty;
	
	void OnDestroy()
	{
		if (Input == null) { return; }

		// Removes every listener on the field, including ones added by other code, not just this
		// component's.
		Input.onValueChanged.RemoveAllListeners();
		Input.onEndEdit.RemoveAllListeners();
	}

	public static void AddComponentToInputField(InputField inputField, Action<string> onValueChanged = null, Action<string> onEndEdit = null)
	{
		if (inputField == null)
		{
			return;
		}

		var gameObject = inputField.gameObject;

		// Reuses an existing component on the same object, so callbacks are replaced rather than
		// duplicated.
		UnityInputKeyboardDismissWorkaround workaround = gameObject.GetComponent<UnityInputKeyboardDismissWorkaround>();
		if (workaround == null)
		{
			workaround = gameObject.AddComponent<UnityInputKeyboardDismissWorkaround>();
		}

		workaround.Input = inputField;
		workaround.OnValueChanged = onValueChanged;
		workaround.OnEndEdit = onEndEdit;

		if(workaround.Input != null)
		{
			// Calling this again for the same field adds one more of each listener each time.
			workaround.Input.onValueChanged.AddListener(workaround.OnValueChangedCallback);
			workaround.Input.onEndEdit.AddListener(workaround.OnEndEditCallback);
		}
	}

	void OnApplicationFocus(bool hasFocus)
	{
		if (Input == null) { return; }

		if (hasFocus)
		{
			// call the value changed callback after applicationpause determines how to handle the input field(to avoid weird callback order)
			Input.onValueChanged.AddListener(OnValueChangedCallback);
		}
		else
		{
			// stop calling this when we pause; before this event comes, the inputfield might have a weird value(often empty)
			Input.onValueChanged.RemoveListener(OnValueChangedCallback);
		}
	}
	
	/// <summary>
	/// Unhooked while the app is unfocused, so it keeps the text from before Unity's spurious
	/// callbacks on resume.
	/// </summary>
	void OnValueChangedCallback(string newText)
	{
		// A canceled edit leaves CurrentText as it was, so end-edit can put back the last good
		// value.
		if (Input.wasCanceled) { return; }

		CurrentText = newText;
		
		if (OnValueChanged != null)
		{
			OnValueChanged(newText);
		}
	}

	void OnEndEditCallback(string newText)
	{
		// don't assume CurrentText will be set (unity bug)
		CurrentText = CurrentText == null ? string.Empty : CurrentText;

		if (Input == null) { return; }

		// Writing CurrentText back undoes any value Unity pushed into the field during resume.
		Input.text = CurrentText;

		// canceled input fields should not have their end edit callback called
		if (!Input.wasCanceled)
		{
			if (OnEndEdit != null)
			{
				OnEndEdit(CurrentText);
			}
		}
	}
}
