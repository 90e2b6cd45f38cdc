/*
 * Lets directors write a string to PersistentData; a null key skips the write and returns false.
 */
using UnityEngine;

public abstract class DirectorBase : MonoBehaviour 
{
	protected bool PersistData( string key, string text )
	{
		bool bWritten = false;
		
		if( key != null )
		{
			bWritten = SpawningSingletonMonoBehaviour<PersistentData>.Instance.Set( key, text );
		}
		
		return bWritten;
	}
}
