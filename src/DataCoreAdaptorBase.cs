using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Carrot/Database/DataCoreAdaptor Base")]
public class DataCoreAdaptorBase : DatabaseAdaptorBase<object>
{
	public string DatabaseKey;
	public string Query;
	public bool AutoPopulateOnStart = true;
	// Use this for initialization
	void Start()
	{
		// Does nothing when AutoPopulateOnStart is off, the data core does not exist yet or no key
		// is set, so population depends on CarrotDataCore waking before this Start.
		if( AutoPopulateOnStart && SingletonMonoBehaviour<CarrotDataCore>.Exists && !string.IsNullOrEmpty( DatabaseKey ) )
		{
			ICarrotDatabase db = SingletonMonoBehaviour< CarrotDataCore >.Instance.Find( DatabaseKey );
			
			if( db != null )
			{
				if( !string.IsNullOrEmpty( Query ) )
				{
					AdaptRecords( db.Query( Query ) );
				}
				else
				{
					Debug.Log( "DataCoreAdaptorBase: No Query Specified for Database Lookup" );
				}
			}
		}
	}
}
