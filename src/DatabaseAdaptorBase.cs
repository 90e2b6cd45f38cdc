/*
 * Turns a list of database records into UI. It clears ListParent's children, instantiates a prefab
 * for each record under ListParent, and hands the record to every DataAdaptorBase inside that
 * instance. GetPrefab and PostAdaptRecords are the override points for picking a prefab per record
 * and for work after the list is built.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("")]
public class DatabaseAdaptorBase<T> : CarrotViewHandlerBase 
{
	#region Unity Editor Items

	public GameObject PrefabDefault;
	public GameObject ListParent;

	#endregion


	public void AdaptRecords( List<ICarrotDatabaseElement> data )
	{
		Clear();

		// The foreach casts each ICarrotDatabaseElement to T, so an element that is not a T throws
		// InvalidCastException.
		foreach( T record in data )
		{
			GameObject prefab = GetPrefab( record );

			if( prefab != null )
			{
				GameObject foundPrefab = CreatePrefabInstance( prefab );
				if( foundPrefab != null )
				{
					BroadcastRecordToAdaptors( foundPrefab, record );
				}
			}
		}

		PostAdaptRecords( data );
	}

	protected virtual void PostAdaptRecords( List<ICarrotDatabaseElement> data )
	{
	}

	/// <summary>
	/// This function returns a dynamic prefab or the default
	/// </summary>
	/// <returns>The prefab.</returns>
	/// <param name="record">Record.</param>
	protected virtual GameObject GetPrefab( T record )
	{
        return PrefabDefault;
	}

	protected GameObject CreatePrefabInstance( GameObject prefabToCreate )
	{
		GameObject newObj = GameObject.Instantiate( prefabToCreate );

		// Passing false keeps the prefab's local transform values instead of preserving its world
		// position.
		newObj.transform.SetParent( ListParent.transform, false );

		return newObj;
	}

	protected void BroadcastRecordToAdaptors( GameObject target, object record )
	{
		DataAdaptorBase[] adaptors = target.GetComponentsInChildren<DataAdaptorBase>();
		foreach( DataAdaptorBase a in adaptors )
		{
			a.SetData( record );
		}
	}

	protected void Clear()
	{
		if( ListParent == null )
		{
			return;
		}

		foreach( Transform child in ListParent.transform )
		{
			// Destroy is deferred until later in the frame, so the old children still exist while
			// the new instances are added.
			GameObject.Destroy( child.gameObject );
		}
	}
}
