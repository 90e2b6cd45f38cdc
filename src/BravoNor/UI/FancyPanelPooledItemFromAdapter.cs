/*
 * Pairs a pooled item with a data struct and an adapter made through its parameterless
 * constructor; each time a view is bound, the adapter writes Data into it and may change Data
 * through the ref.
 */
using UnityEngine;

namespace BravoNor.UI
{
	public class FancyPanelPooledItemFromAdapter<V, D, A> : FancyPanelPooledItem<V> 
			where V : MonoBehaviour 
			where D : struct 
			where A : ViewDataAdapter<V, D>, new()
	{
		public		D							Data;
		private		readonly ViewDataAdapter<V,D> Adapter;

		public FancyPanelPooledItemFromAdapter(D data, FancyPanelItemPool pool) : base(pool)
		{
			Data = data;
			Adapter = new A();
		}

		public void ApplyAdapter()
		{
			if (GetBoundView() != null)
			{
				Adapter.Apply(GetBoundView(), ref Data);
			}
		}

		// FancyPanelPooledItem
		public override void Bind(RectTransform instance)
		{
			ApplyAdapter();
		}
	}
}
