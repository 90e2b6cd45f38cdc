/*
 * Requires a ScrollRect on the same GameObject, which Unity adds when this component is added, and
 * holds a scrollbar prefab reference assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollbarLoader : MonoBehaviour {

	public GameObject ScrollbarPrefab;

	void Awake(){
	}
}
