/*
 * Mirrors an InputField's text into PersistentData under PersistentKey, and on Start optionally
 * fills the field from the value persisted under InitialTextPersistentKey. PersistOnlyWhenDone
 * decides whether text is written when editing ends or on every change. Subclasses hook in through
 * PostInitialization and PostTextChanged.
 */
using UnityEngine;

[AddComponentMenu("Carrot/Input Field Director")]
public class InputField_Director : DirectorBase 
{
	#region Unity Editor Items

	//Keys for persisting data
	[SerializeField]
	public string PersistentKey;

	[SerializeField]
	public string InitialTextPersistentKey;

	[SerializeField]
	public GameObject InputObject;
	
	//Private
	UnityEngine.UI.InputField TextInputField;

	//Control Object State
	[SerializeField]
	public bool PersistOnlyWhenDone = true;

	#endregion
	
	// Use this for initialization
	void Awake() 
	{

		if( InputObject == null )
		{
			// Use self as the input object
			InputObject = this.gameObject;
		}

	}

	void Start()
	{
		TextInputField = InputObject.GetComponent<UnityEngine.UI.InputField>();
		if( TextInputField )
		{
			if( !string.IsNullOrEmpty( InitialTextPersistentKey ) )
			{
				TextInputField.text = SpawningSingletonMonoBehaviour<PersistentData>.Instance.Get( InitialTextPersistentKey );
			}

			// The starting text is persisted once here, so PersistentKey holds a value before the
			// user edits anything.
			HandleTextChange( TextInputField.text );

			if( PersistOnlyWhenDone )
			{
				TextInputField.onEndEdit.AddListener( HandleTextChange );
			}
			else
			{
				TextInputField.onValueChanged.AddListener( HandleTextChange );
			}

			PostInitialization();
		}
		else
		{
			Debug.LogWarning( "InputField_Director: Input Field not found." );
		}	
	}

	void HandleTextChange( string text )
	{
		bool bDidPersist = PersistData( PersistentKey, text );
		// PostTextChanged runs only when a write happened, so a null PersistentKey suppresses it.
		if( bDidPersist == true ) 
		{
			PostTextChanged( text );
		}
	}

	protected virtual void PostInitialization()
	{

	}

	protected virtual void PostTextChanged( string text )
	{

	}
}
