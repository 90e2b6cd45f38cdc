/*
 * Gives a panel item a view instance only while it is visible. Becoming Visible takes a
 * RectTransform from the pool, finds the T component under it and calls Bind; any other visibility
 * state, or removal from the panel, calls Unbind and hands the instance back. Each change in the
 * held instance is reported to the content change listener, so SetContentChangeListener must be
 * called before the item is first bound or unbound. Layout height is read once from the pool's
 * template, so it is known even while nothing is bound.
 */
using System;
using UnityEngine;

namespace BravoNor.UI
{
	public class FancyPanelPooledItem<T> : FancyPanelItem where T : MonoBehaviour
	{
		private readonly	FancyPanelItemPool	Pool;
		private readonly 	float 				LayoutHeight;
		private			RectTransform		BoundRectTransform;
		private			T					BoundView;
		protected 		FancyPanelItemChangeListener	ContentChangeListener;

		public FancyPanelPooledItem(FancyPanelItemPool pool)
		{
			Pool = pool;
			LayoutHeight = pool.GetTemplate().rect.height;
		}

		#region FancyPanelItem
		public void SetContentChangeListener(FancyPanelItemChangeListener changeListener)
		{
			ContentChangeListener = changeListener;
		}

		public virtual RectTransform GetTransformForAttach()
		{
			return BoundRectTransform;
		}

		public void OnAddedToPanel()
		{
		}

		public void OnRemovedFromPanel()
		{
			if (BoundRectTransform != null)
			{
				UnbindAndReturnInstanceToPool();
			}
		}

		public virtual void OnVisibilityStateChanged(FancyPanelItemVisibility visibleState)
		{
			if (visibleState == FancyPanelItemVisibility.Visible)
			{
				if (BoundRectTransform == null)
				{
					BindToInstanceFromPool();
				}
			}
			else
			{
				if (BoundRectTransform != null)
				{
					UnbindAndReturnInstanceToPool();
				}
			}
		}

		private void BindToInstanceFromPool()
		{
			BoundRectTransform = Pool.GetInstanceFromPool();
			// Searches inactive children too, so an instance the pooler has deactivated still
			// yields its view.
			BoundView = BoundRectTransform.GetComponentInChildren<T>(true);
			if (BoundView == null)
			{
				throw new Exception(string.Format("FancyPanelPooledItem received an object ({0}) from its pooler that did not have expected View component {1}!", BoundRectTransform, typeof(T)));
			}

			Bind(BoundRectTransform);
			ContentChangeListener.ObjectAvailabilityChanged(this, true);
		}

		private void UnbindAndReturnInstanceToPool()
		{
			Unbind(BoundRectTransform);
			
			BoundView = null;
			Pool.ReturnInstanceToPool(BoundRectTransform);
			// Cleared after the instance is returned, so a later removal or hidden state sees the
			// item as unbound and does not return the same instance twice.
			BoundRectTransform = null;
			ContentChangeListener.ObjectAvailabilityChanged(this, false);
		}

		public T GetBoundView()
		{
			return BoundView;
		}

		public virtual float GetLayoutHeight()
		{
			return LayoutHeight;
		}

		// Derived Implementation Hooks
		public virtual void Bind(RectTransform instance)
		{
		}

		public virtual void Unbind(RectTransform instance)
		{
		}

		public virtual void OnVisibleAreaChanged(float topVisibleLocation, float bottomVisibleLocation)
		{
		}
		#endregion FancyPanelItem
	}
}
