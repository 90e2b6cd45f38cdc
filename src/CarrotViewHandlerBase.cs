/*
 * Static helpers that push values into, and attach listeners to, uGUI and TextMeshPro components
 * found on a given GameObject. Each helper does nothing, or returns an empty string, when the
 * target is null. Most stay silent when the expected component is missing; SetButtonCallback logs
 * a warning instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("")]	//hide from menu
public class CarrotViewHandlerBase : MonoBehaviour 
{
	public static void SetTextDisplay(GameObject target, string text)
	{
		if( target == null )
		{
			return;
		}
		
		// A Text and a TextMeshProUGUI on the same target are both updated, and each assignment is
		// skipped when the text is unchanged.
		Text textObj = target.GetComponent<Text>();
		if (textObj && textObj.text != text)
		{
			textObj.text = text;
		}

		TMPro.TextMeshProUGUI viewText = target.GetComponent<TMPro.TextMeshProUGUI>();
        if (viewText && viewText.text != text)
        {
            viewText.text = text;
        }
    }

	public static void SetButtonCallback(GameObject target, UnityEngine.Events.UnityAction clickEvent)
	{
		if( target == null )
		{
			return;
		}
		
		Button button = target.GetComponent<Button>();
        if (button)
		{
            // AddListener adds to any existing listeners, so calling this twice makes one click
            // run the callback twice.
            button.onClick.AddListener(clickEvent);
        }
        else
        {
            Debug.LogWarning("Could not set button callback on " + target.name);
        }
    }

	public static void SetDropdownOptions(GameObject target, List<string> options, string defaultOption)
	{
		if( target == null )
		{
			return;
		}
		
		Dropdown dropdown = target.GetComponent<Dropdown>();
		if(dropdown)
		{
			dropdown.ClearOptions();
			dropdown.AddOptions( options );
			
			if( !string.IsNullOrEmpty( defaultOption ) )
			{
				// A default that is not in options leaves the dropdown at whatever value it has
				// after its options are replaced.
				int defaultIndex = options.IndexOf( defaultOption );
				if( defaultIndex >= 0 )
				{
					dropdown.value = defaultIndex;
				}
			}
		}
	}
	
	public static void SetDropdownCallback(GameObject target, UnityEngine.Events.UnityAction<int> selectEvent)
	{
		if( target == null )
		{
			return;
		}
		
		Dropdown dropdown = target.GetComponent<Dropdown>();
		if(dropdown)
		{
			dropdown.onValueChanged.AddListener( selectEvent );
		}
	}
	
	public static string GetDropdownOption(GameObject target, int index)
	{
		if( target == null )
		{
			return string.Empty;
		}
		
		Dropdown dropdown = target.GetComponent<Dropdown>();
		if(dropdown)
		{
			return dropdown.options[ index ].text;
		}
		
		return string.Empty;
	}

	public static void SetToggleValue(GameObject target, bool value)
	{
		if( target == null )
		{
			return;
		}
		
		Toggle toggle = target.GetComponent<Toggle>();
		if(toggle)
		{
			toggle.isOn = value;
		}
	}
	
	public static void SetToggleCallback(GameObject target, UnityEngine.Events.UnityEvent<bool> selectEvent)
	{
		if( target == null )
		{
			return;
		}
		
		Toggle toggle = target.GetComponent<Toggle>();
		if(toggle)
		{
			// This replaces the toggle's whole onValueChanged event instead of adding a listener,
			// so any earlier listeners are dropped. The cast succeeds only when the passed event
			// really is a Toggle.ToggleEvent.
			toggle.onValueChanged = (Toggle.ToggleEvent)(object)selectEvent;
		}
	}
}
