/*
 * Lets an adapter be tried on a scene view: on Awake, and whenever ApplyTestData is called, a new
 * adapter writes TestData into TestView.
 */
using UnityEngine;

namespace BravoNor.UI
{
	public class ViewDataAdaptingTestController<V,D,A> : MonoBehaviour 
		where V : MonoBehaviour 
		where D : struct 
		where A : ViewDataAdapter<V, D>, new()
	{
		public V	TestView;
		public D	TestData;
		
		public void Awake()
		{
			ApplyTestData();
		}

		public void ApplyTestData()
		{
			A	adapter = new A();
			adapter.Apply(TestView, ref TestData);
		}
	}
}
