/*
 * Wires a button so that a click first stores PersistentContextString in PersistentData under
 * PersistentContextToKey, when that key is set, and then sends each ActionScript entry through
 * CarrotAction in array order. A null ButtonObject leaves the click unwired.
 */
using UnityEngine;

[AddComponentMenu("Carrot/Carrot Button Action Script")]
public class CarrotButtonActionScript : CarrotViewHandlerBase 
{
	public GameObject ButtonObject;
	public string PersistentContextString;
	public string PersistentContextToKey;

	public string[] ActionScript;

	// Use this for initialization
	void Start () 
	{

		// Setup an event for a button click
		SetButtonCallback( ButtonObject, ButtonPressed );
	}

	void ButtonPressed()
	{
		if( !string.IsNullOrEmpty( PersistentContextToKey ) )
		{
			SpawningSingletonMonoBehaviour<PersistentData>.Instance.Set( PersistentContextToKey, PersistentContextString );
		}

		foreach( string script in ActionScript )
		{
			CarrotAction.SendSimpleAction( gameObject, script );
		}

	}
}
