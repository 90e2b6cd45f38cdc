/*
 * Displays selectable log history entries as buttons cloned from a template and shows upload
 * status. A click dispatches ItemSelectedSignal with that entry. The mediator then calls
 * ShowUploadingItem and, when the upload finishes, ShowSuccess or ShowError. The canvas group is
 * locked while an upload runs and unlocked when it ends.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Common
{
	public class UploadLogView : View
	{
		public const string UPLOAD_SCREEN_RESOURCE_NAME = "UploadLogScreen";

		public GameObject ItemContainer;

		public GameObject ButtonTemplate;

		public TextMeshProUGUI StatusText;

		public CanvasGroup CanvasController;

		public readonly Signal<LogHistoryItem> ItemSelectedSignal = new Signal<LogHistoryItem>();

		/// <summary>
		/// Buttons are added after any that already exist and are never cleared. The first item in
		/// the list is labelled as the current session.
		/// </summary>
		public void SetItems(List<LogHistoryItem> items)
		{
			for (int i = 0; i < items.Count; i++)
			{
				AddButton(items[i], i);
			}
		}

		private void AddButton(LogHistoryItem item, int index)
		{
			GameObject newButton = CreateButton();
			SetText(item, index, newButton);
			AddListener(item, newButton);
		}

		private void AddListener(LogHistoryItem item, GameObject newButton)
		{
			Button component = newButton.GetComponent<Button>();
			// Each button's delegate holds its own item, so a click dispatches that entry no
			// matter how many buttons exist.
			component.onClick.AddListener(delegate
			{
				ItemSelectedSignal.Dispatch(item);
			});
		}

		private GameObject CreateButton()
		{
			// The clone is activated explicitly because it inherits the template's active state.
			GameObject gameObject = Object.Instantiate(ButtonTemplate);
			gameObject.SetActive(true);
			// Passing false keeps the clone's local transform values instead of its world
			// position, so the parent's layout positions it.
			gameObject.transform.SetParent(ItemContainer.transform, false);
			gameObject.transform.localPosition = Vector3.zero;
			return gameObject;
		}

		private void SetText(LogHistoryItem item, int index, GameObject newButton)
		{
			TextMeshProUGUI componentInChildren = newButton.GetComponentInChildren<TextMeshProUGUI>();
			// Index 0 gives "This Session". Index 2 with FileName "a.log" gives "Previous:" and
			// then "a.log" on the next line.
			string text = ((index != 0) ? ("Previous:\n" + item.FileName) : "This Session");
			componentInChildren.text = text;
		}

		public void ShowUploadingItem()
		{
			// Blocking input here stops another item from being picked while one upload is
			// running.
			SetIsInteractable(isInteractable: false);
			SetStatusText("Uploading...");
		}

		public void ShowSuccess(LogUploadResult result)
		{
			SetIsInteractable(isInteractable: true);
			SetStatusText("Success!\n" + result.Url);
		}

		public void ShowError(LogUploadResult result)
		{
			SetIsInteractable(isInteractable: true);
			SetStatusText("ERROR!\n" + result.ErrorMessage);
		}

		private void SetIsInteractable(bool isInteractable)
		{
			CanvasController.interactable = isInteractable;
		}

		private void SetStatusText(string text)
		{
			StatusText.text = text;
		}
	}
}
