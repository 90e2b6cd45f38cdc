/*
 * Builds a set of metric updaters chosen by the view's RunType and drives them from three sources.
 * A coroutine samples data every 0.5 s. Each Update signal also samples data. OnGUI signals push
 * the stored results to the view text at most once per second. The updaters share the view and
 * write into its text fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.AutomationServer;
using BravoNor.Common;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace BravoNor.Cheats
{
	public class CheatsPerformanceMetricsViewMediator : Mediator
	{
		[Inject] public CheatsPerformanceMetricsView View { private get; set; }
		[Inject] public AutomationServerData AutomationServerData { private get; set; }
		[Inject] public AssetBundleHeap AssetBundleHeap { private get; set; }

		// Constants.
		private const float FREQUENCY = 0.5f;
		private const double UPDATE_INTERVAL_IN_SECONDS = 1.0;

		// Private variables.
		private readonly List<PerformanceUpdater> Updaters = new List<PerformanceUpdater>();
		/// <summary>
		/// Starts at construction time, so the first text refresh happens only after more than one
		/// second has passed.
		/// </summary>
		private DateTime LastUpdate = DateTime.Now;

		public override void OnRegister()
		{
			// Updaters must exist before StartCoroutine, because Unity runs the coroutine body up
			// to its first yield at once, and that first step already calls UpdateData on them.
			CreateUpdaters();
			StartCoroutine(HandleUpdate());
			View.OnGUISignal.AddListener(UpdatePerformanceMetricsText);
			View.UpdateSignal.AddListener(UpdatePerformanceMetrics);
		}

		private void CreateUpdaters()
		{
			// A RunType that matches no case leaves the list empty, so sampling and view updates
			// do nothing.
			switch (View.RunType)
			{
				case PerformanceRunType.Fps:
					Updaters.Add(new FpsPerformanceUpdater(View));
					Updaters.Add(new CpuPerformanceUpdater(View));
					break;
				case PerformanceRunType.Memory:
					Updaters.Add(new MemoryPerformanceUpdater(View));
					Updaters.Add(new MiscellaneousPerformanceUpdater(View, AutomationServerData, AssetBundleHeap));
					break;
				case PerformanceRunType.All:
					Updaters.Add(new FpsPerformanceUpdater(View));
					Updaters.Add(new MemoryPerformanceUpdater(View));
					Updaters.Add(new CpuPerformanceUpdater(View));
					Updaters.Add(new MiscellaneousPerformanceUpdater(View, AutomationServerData, AssetBundleHeap));
					break;
			}
		}

		private void UpdatePerformanceMetrics()
		{
			for (var updaterIndex = 0; updaterIndex < Updaters.Count; updaterIndex++)
			{
				Updaters[updaterIndex].UpdateData();
			}
		}

		/// <summary>
		/// The loop ends only when Unity stops the coroutine, for example when this behaviour's
		/// GameObject is deactivated or destroyed.
		/// </summary>
		private IEnumerator HandleUpdate()
		{
			while (true)
			{
				UpdatePerformanceMetrics();
				yield return new WaitForSeconds(FREQUENCY);
			}
		}

		private void UpdatePerformanceMetricsText()
		{
			var currentTime = DateTime.Now;

			// The elapsed time must strictly exceed one second. For example, an OnGUI call 1.2 s
			// after the last refresh updates the view and resets the timer, while one at 0.8 s is
			// ignored.
			if (currentTime.Subtract(LastUpdate).TotalSeconds > UPDATE_INTERVAL_IN_SECONDS)
			{
				LastUpdate = currentTime;
				UpdateView();
			}
		}

		private void UpdateView()
		{
			for (var updaterIndex = 0; updaterIndex < Updaters.Count; updaterIndex++)
			{
				Updaters[updaterIndex].UpdateView();
			}
		}
	}
}
