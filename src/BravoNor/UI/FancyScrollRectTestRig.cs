/*
 * Drives a FancyScrollRectView from test controls. AddHeader puts a header item in the main list,
 * AddGroup adds a column-laid sub-panel that becomes the target of later sub-group calls, and the
 * item calls fill or empty that group. With EnableObjectPooling on, each item is a pooled test
 * item drawing instances from one of the two poolers built in Awake; otherwise each item
 * instantiates its own copy of the template. The pooler callbacks number each created instance,
 * park returned ones under PooledObjectAttachPoint and may toggle their active state.
 */
using BravoNor.Utilities;
using TMPro;
using UnityEngine;

namespace BravoNor.UI
{
	/// <summary>
	/// This class is used to drive a FancyScrollRectView for testing. This is primarily used to test
	/// out various arrangements and panel-gizmo constructions, but can also provide a test for other
	/// (costlier) concerns like profiling.
	/// </summary>
	public class FancyScrollRectTestRig : MonoBehaviour
	{
		[Header("Misc")]
		public		int			TestFrameRate = -1;
		
		[Header("Test Scroll Rect")]
		public		FancyScrollRectView	FancyScrollRect;

		[Header("Pooling")]
		public		bool			EnableObjectPooling;
		public		RectTransform	PooledObjectAttachPoint;
		public		bool			DisableObjectsOnReturnToPool;

		[Header("Header")]
		public		GameObject		HeaderTestObject;

		[Header("Sub Groups")]
		public		GameObject		GroupElementTestObject;
		public		int				GroupColumns;

		private			FancyPanelItemHandle		LastAddedGroup;
		private readonly 	System.Collections.Generic.List<FancyPanelItemHandle> ItemsInLastAddedGroup = new System.Collections.Generic.List<FancyPanelItemHandle>();
		/// <summary>
		/// Starts at 100 and only grows, so pooled headers and group items never share an ItemId;
		/// non-pooled items take none.
		/// </summary>
		private			int							NextItemId = 100;
		private			DelegateBasedFancyPanelPooler	HeaderPooler;
		private			DelegateBasedFancyPanelPooler	GroupObjectPooler;
		/// <summary>
		/// Shared by both poolers, so every created instance gets its own PoolId whichever template
		/// it came from.
		/// </summary>
		private			int							PooledItemCount;

		public void Awake()
		{
			UnityEngine.Application.targetFrameRate = TestFrameRate;

			HeaderPooler = new DelegateBasedFancyPanelPooler(
					HeaderTestObject.GetComponent<RectTransform>(),
					HandlePooledObjectCreated,
					HandlePooledObjectReturned,
					HandlePooledObjectRevived);
			GroupObjectPooler = new DelegateBasedFancyPanelPooler(
					GroupElementTestObject.GetComponent<RectTransform>(),
					HandlePooledObjectCreated,
					HandlePooledObjectReturned,
					HandlePooledObjectRevived);
		}

		#region Test Control
		public void AddHeader()
		{
			if (EnableObjectPooling)
			{
				TestFancyPanelPooledItem	poolItem = new TestFancyPanelPooledItem(HeaderPooler);
				poolItem.ItemId = NextItemId;
				++NextItemId;
				FancyScrollRect.AddItem(poolItem);
			}
			else
			{
				GameObject				headerInstance = Object.Instantiate(HeaderTestObject);
				TestFancyPanelItem		headerItem = new TestFancyPanelItem(headerInstance);
				FancyScrollRect.AddItem(headerItem);
			}
		}

		public void AddGroup()
		{
			FancyPanel newContentPanel = BuildNewContentPanel();
			// Handles from the previous group belong to that group's panel, so they are dropped
			// and later removals only touch the newest group.
			ItemsInLastAddedGroup.Clear();
			LastAddedGroup = FancyScrollRect.AddPanel(newContentPanel);

		}

		public void AddSubGroupItem()
		{
			// There is nowhere to add until AddGroup has run at least once.
			if (LastAddedGroup == null)
			{
				return;
			}

			FancyPanel contentPanel = FancyScrollRect.FindContentPanel(LastAddedGroup);
			if (contentPanel == null)
			{
				return;
			}

			FancyPanelItemHandle	newItemHandle;
			if (EnableObjectPooling)
			{
				TestFancyPanelPooledItem	poolItem = new TestFancyPanelPooledItem(GroupObjectPooler);
				poolItem.ItemId = NextItemId;
				++NextItemId;
				newItemHandle = contentPanel.AddItem(poolItem);
			}
			else
			{
				GameObject 				groupItemInstance = Object.Instantiate(GroupElementTestObject);
				TestFancyPanelItem		groupItem = new TestFancyPanelItem(groupItemInstance);
				newItemHandle = contentPanel.AddItem(groupItem);
			}
			ItemsInLastAddedGroup.Add(newItemHandle);
		}

		public void RemoveRandomSubGroupItem()
		{
			if (ItemsInLastAddedGroup.Count == 0)
			{
				return;
			}

			FancyPanel contentPanel = FancyScrollRect.FindContentPanel(LastAddedGroup);
			if (contentPanel == null)
			{
				return;
			}

			// Random.Range with int bounds excludes the maximum, so with 3 handles the index is 0,
			// 1 or 2.
			FancyPanelItemHandle	item = ItemsInLastAddedGroup[Random.Range(0, ItemsInLastAddedGroup.Count)];
			// Taken out of the list before the panel removal so the same handle cannot be picked
			// again.
			ItemsInLastAddedGroup.Remove(item);
			contentPanel.RemoveItem(item);
		}

		public void AddManySubgroupItems(int count)
		{
			for (int i = 0; i < count; ++i)
			{
				AddSubGroupItem();
			}
		}
		#endregion Test Control

		private RectTransform BuildContentPanelGobj()
		{
			// Initialize a new Panel
			GameObject		contentPanelGobj = new GameObject("SubPanel", typeof(RectTransform));
			RectTransform	panelTransform = contentPanelGobj.GetComponent<RectTransform>();
			// Anchored across the top edge with a top-left pivot and zero size delta, so the panel
			// spans its parent's width and grows downward from the top.
			panelTransform.anchorMin = new Vector2(0, 1);
			panelTransform.anchorMax = new Vector2(1,1);
			panelTransform.pivot = new Vector2(0,1);
			panelTransform.sizeDelta = Vector2.zero;
			return panelTransform;
		}

		private FancyPanel BuildNewContentPanel()
		{
			RectTransform contentPanelGobj = BuildContentPanelGobj();

			// Initialize the Fancy Panel
			FancyPanel		panel = new FancyPanel();
			panel.SetContentPanel(contentPanelGobj.GetComponent<RectTransform>());
			// Column width comes from the group template's own width; padding stays at the
			// provider's defaults.
			panel.SetLayoutProvider(new FancyPanelColumnLayoutProvider
			{
				ColumnWidth = GroupElementTestObject.GetComponent<RectTransform>().rect.width,
				NumColumns = GroupColumns
			});
			return panel;
		}

		public void ToggleScrollRectMask()
		{
			// Turning the viewport's Mask off shows items outside the visible area, making it
			// visible which ones have been unbound.
			UnityEngine.UI.Mask		mask = FancyScrollRect.ScrollRect.viewport.gameObject.GetComponent<UnityEngine.UI.Mask>();
			mask.enabled = !mask.enabled;
		}

		// Helper Functions
		private void HandlePooledObjectCreated(RectTransform rectTransform)
		{
			GameObject						instanceGobj = rectTransform.gameObject;
			// The view placed here is what FancyPanelPooledItem later finds by type, and its text
			// field is the first TextMeshProUGUI under the instance.
			TestFancyPanelPooledItemView	itemView = instanceGobj.GetOrAddComponent<TestFancyPanelPooledItemView>();
			TextMeshProUGUI					textField = rectTransform.gameObject.GetComponentInChildren<TextMeshProUGUI>();
			itemView.TextField = textField;
			itemView.SetPoolId(PooledItemCount);
			++PooledItemCount;
		}

		private void HandlePooledObjectReturned(RectTransform rectTransform)
		{
			// worldPositionStays is false so the local layout values are kept, and
			// anchoredPosition is reset so a revived instance starts from a known place.
			rectTransform.SetParent(PooledObjectAttachPoint, false);
			rectTransform.anchoredPosition = Vector2.zero;
			if (DisableObjectsOnReturnToPool)
			{
				rectTransform.gameObject.SetActive(false);
			}
		}

		private void HandlePooledObjectRevived(RectTransform rectTransform)
		{
			// Only undoes the deactivation done on return; with the flag off, the object's active
			// state is left as it is.
			if (DisableObjectsOnReturnToPool)
			{
				rectTransform.gameObject.SetActive(true);
			}
		}
	}
}
