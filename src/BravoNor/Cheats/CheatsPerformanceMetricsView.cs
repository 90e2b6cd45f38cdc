/*
 * Relays Unity's OnGUI and Update callbacks outward as signals and exposes the text fields that
 * performance updaters fill in. Awake wires the reset button to its signal. RunType tells the
 * mediator which groups of metrics to build.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Cheats
{
	public class CheatsPerformanceMetricsView : View
	{
		/// <summary>
		/// Unity can call OnGUI more than once per frame, once for each GUI event, so listeners may
		/// run several times in one frame.
		/// </summary>
		public Signal OnGUISignal = new Signal();
		public Signal UpdateSignal = new Signal();
		public Signal OnResetCountersButtonClickedSignal = new Signal();

		//General
		public Button ResetCountersButton;

		// FPS
		public TextMeshProUGUI CurrentFpsText;
		public TextMeshProUGUI AverageFpsText;
		public TextMeshProUGUI LowFpsText;
		public TextMeshProUGUI HighFpsText;
		public TextMeshProUGUI FpsUnderThresholdCountText;

		// Memory
		public TextMeshProUGUI ProfilerTotalAllocatedMemoryText;
		public TextMeshProUGUI TotalResidentSizeText;
		public TextMeshProUGUI GcTotalAllocatedMemoryText;

		// Cpu
		public TextMeshProUGUI TotalCpuUsageText;
		public TextMeshProUGUI GcCollectionCountText;

		// Miscellaneous
		public TextMeshProUGUI FrameCountText;
		public TextMeshProUGUI AudioCopyFromAssetBundlesText;
		public TextMeshProUGUI UsedHeapSize;
		public TextMeshProUGUI HeapSize;
		public TextMeshProUGUI NumLoadedBundles;

		/// <summary>
		/// This is not serialized, so the Inspector never sets it. It must be set in code before
		/// the mediator registers, because OnRegister reads it once.
		/// </summary>
		[NonSerialized] public PerformanceRunType RunType;

		protected override void Awake()
		{
			base.Awake();
			ViewUtils.BindSignalToButton(ResetCountersButton, OnResetCountersButtonClickedSignal);
		}

		private void OnGUI()
		{
			OnGUISignal.Dispatch();
		}

		private void Update()
		{
			UpdateSignal.Dispatch();
		}

		/// <summary>
		/// If the field is null or the text is null or empty, nothing is written, so the field
		/// keeps its previous text.
		/// </summary>
		public void UpdateText(TextMeshProUGUI textField, string text)
		{
			if (null != textField && !string.IsNullOrEmpty(text))
			{
				textField.text = text;
			}
		}
	}
}
