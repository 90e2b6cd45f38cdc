/*
 * Base for components that display one data record; subclasses override SetData and SetDefaultData
 * and use the protected helpers to fill text and set visibility.
 */
using UnityEngine;

[AddComponentMenu( "" )]
public class DataAdaptorBase : CarrotViewHandlerBase 
{
	[HideInInspector]
	public string Key = string.Empty;

	public void SetData( object data, string key )
	{
		SetData( data );

		// Key is assigned after the virtual SetData runs, so an override still sees the previous
		// Key.
		Key = key;
	}

	public virtual void SetData( object data )
	{
	}

	public virtual void SetDefaultData()
	{
	}

	protected void SetTextInTarget( GameObject target, string text )
	{
		if( target != null && !string.IsNullOrEmpty( text ) )
		{
			UnityEngine.UI.Text textComp = target.GetComponent<UnityEngine.UI.Text>();
			textComp.text = text;
		}
	}

	protected void SetVisibility( GameObject target, bool active )
	{
		target.SetActive( active );
	}
}
