/*
 * Makes instance reuse visible: each view shows the id of the item bound to it and the id the
 * pooler gave the instance, and binding a test item writes its ItemId into the view.
 */
using TMPro;
using UnityEngine;
using BravoNor.UI;

namespace BravoNor.UI
{
	public class TestFancyPanelPooledItemView : MonoBehaviour
	{
		public		TextMeshProUGUI		TextField;
		private		int					PoolId = -1;
		private		int					ItemId = -1;

		public void SetPoolId(int poolId)
		{
			PoolId = poolId;
			UpdateText();
		}

		public void SetItemId(int itemId)
		{
			ItemId = itemId;
			UpdateText();
		}

		private void UpdateText()
		{
			if (TextField != null)
			{
				TextField.text = string.Format("<color=#8500a3>ItemId: {0}</color>\n<color=#ff00ae>PoolId: {1}</color>", ItemId, PoolId);
			}
		}
	}

	public class TestFancyPanelPooledItem : FancyPanelPooledItem<TestFancyPanelPooledItemView>
	{
		public int ItemId;

		public TestFancyPanelPooledItem(FancyPanelItemPool pool) : base(pool)
		{
		}

		public override void Bind(RectTransform instance)
		{
			GetBoundView().SetItemId(ItemId);
		}
	}
}
