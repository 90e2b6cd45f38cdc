/*
 * Drives the bundle download screen: a status line with animated dots, a progress bar and a retry
 * button, plus debug text fields. It starts on the update-check text with the bar hidden and
 * switches to the loading text when the first fill percentage arrives. Both the animation and fill
 * updates freeze while the retry button is shown. UpdateCheckText may be unassigned; LoadingText
 * must be set.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using TMPro;
using BravoNor.ContentDelivery;

namespace BravoNor.Common.AssetBundles
{
	public class AssetBundlesDownloadProgressView : View 
	{
		[Header("Debug objects")]
		public TextMeshPro DownloadsRemainingCountTextMeshPro;
		public TextMeshPro DownloadsSucceededCountTextMeshPro;
		public TextMeshPro DownloadsFailedCountTextMeshPro;
		public TextMeshPro DownloadDetailsTextMeshPro;
		public TextMeshPro ErrorTextMeshPro;
		public GameObject DebugBackground;

		[Header("Functional objects")]
		public Image ProgressBar;
		public TextMeshPro UpdateCheckText;
		public TextMeshPro LoadingText;
		public DownloadRetryButtonListener RetryButtonListener;
		public GameObject RetryButton;
		public TextMeshPro RetryText;

		/// <summary>
		/// The text object currently animated, and the base string it resets to after each dot
		/// cycle.
		/// </summary>
		private TextMeshPro CurrentText;
		private string CurrentTextString;
		private string UpdateCheckString;
		private string LoadingTextString;

		/// <summary>
		/// Seconds since the last dot was added.
		/// </summary>
		private float ElapsedTime = 0;
		private bool IsDownloading = true;

		protected override void Start() 
		{
			base.Start();

			if (UpdateCheckText != null)
			{
				UpdateCheckString = UpdateCheckText.text;
			}
			
			LoadingTextString = LoadingText.text;

			SetCurrentText(UpdateCheckText);
			SetProgressBarActive(false);
		}

		public void Update()
		{
			if (!IsDownloading)
			{
				return;
			}
			
			AnimateLoadingText();
		}

		private void SetCurrentText(TextMeshPro newText)
		{
			// Returning early keeps the dot animation from restarting every frame, since
			// SetFillPercentage calls this on each update.
			if (newText == CurrentText)
			{
				return;
			}

			// Anything other than UpdateCheckText gets the loading string, including null.
			CurrentTextString = newText == UpdateCheckText ? UpdateCheckString : LoadingTextString;

			if (UpdateCheckText != null)
			{
				UpdateCheckText.text = string.Empty;
			}
			// Both lines are blanked so only the new current text shows.
			LoadingText.text = string.Empty;

			CurrentText = newText;
			if (CurrentText != null)
			{
				CurrentText.text = CurrentTextString;
			}
		}

		private void SetProgressBarActive(bool active)
		{
			ProgressBar.gameObject.SetActive(active);
			ProgressBar.gameObject.transform.parent.gameObject.SetActive(active);
		}

		private void AnimateLoadingText()
		{
			ElapsedTime += Time.deltaTime;

			// Adds a dot roughly every third of a second; the counter restarts at zero, dropping
			// any overshoot.
			if (ElapsedTime > 0.33)
			{
				UpdateLoadingText();
				ElapsedTime = 0;
			}
		}

		private void UpdateLoadingText()
		{
			if (CurrentText == null) { return; }

			CurrentText.text += ".";

			// With base "Loading", the text runs "Loading.", "Loading..", "Loading...", and then
			// the fourth dot matches and resets it to "Loading", provided the base has no dots of
			// its own.
			if (CurrentText.text.Contains("...."))
			{
				CurrentText.text = CurrentTextString;
			}
		}

		public void ShowDebugInfo(bool shouldShow)
		{
			DebugBackground.SetActive(shouldShow);
			DownloadsRemainingCountTextMeshPro.gameObject.SetActive(shouldShow);
			DownloadsSucceededCountTextMeshPro.gameObject.SetActive(shouldShow);
			DownloadsFailedCountTextMeshPro.gameObject.SetActive(shouldShow);
			DownloadDetailsTextMeshPro.gameObject.SetActive(shouldShow);
			ErrorTextMeshPro.gameObject.SetActive(shouldShow);
		}

		public void SetDownloadDetailsText(string downloadDetailsText)
		{
			DownloadDetailsTextMeshPro.text = downloadDetailsText;
		}

		public void ShowRetryButton()
		{
			if (CurrentText != null)
			{
				CurrentText.text = string.Empty;
			}
			// Clearing IsDownloading halts both the dots and SetFillPercentage until
			// HideRetryButton runs.
			IsDownloading = false;

			SetProgressBarActive(false);

			RetryButton.SetActive(true);
		}

		public void HideRetryButton()
		{
			SetCurrentText(UpdateCheckText);
			IsDownloading = true;

			RetryButton.SetActive(false);
		}

		public string ErrorText
		{
			get
			{
				return ErrorTextMeshPro.text;
			}
			set
			{
				// Keeps the first 1024 characters; value must not be null.
				ErrorTextMeshPro.text = value.Length <= 1024 ? value : value.Substring(0, 1024);
			}
		}

		public void SetFillPercentage(float percentage)
		{
			if (!IsDownloading)
			{
				return;
			}

			SetCurrentText(LoadingText);
			SetProgressBarActive(true);
			// Image.fillAmount is a 0 to 1 fraction, so half done is 0.5.
			ProgressBar.fillAmount = percentage;
		}
	}
}
