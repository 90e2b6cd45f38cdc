/*
 * On Start, activates or deactivates its GameObject using the flag for the detected platform,
 * checked in the order editor, iOS, Android, Windows. The editor uses the Android flag, and no
 * match leaves the object as it is.
 */
using UnityEngine;
using UnityEngine.Serialization;
using BravoNor.Application;

public class PlatformObject : MonoBehaviour
{
	[FormerlySerializedAs("iOS")]
	public bool IOS;
	[FormerlySerializedAs("android")]
	public bool Android;
	[FormerlySerializedAs("windows")]
	public bool Windows;

	private readonly DefineReader DefineReader = DefineReader.GetInstance ();

	// Use this for initialization
	void Start () 
	{
		if ( DefineReader.IsEditor () )
		{
			gameObject.SetActive (this.Android);
		} else if ( DefineReader.IsIOS () )
		{
			gameObject.SetActive (this.IOS);
		} else if ( DefineReader.IsAndroid () )
		{
			gameObject.SetActive (this.Android);
		} else if ( DefineReader.IsWindows () )
		{
			gameObject.SetActive (this.Windows);
		}
	}
}
