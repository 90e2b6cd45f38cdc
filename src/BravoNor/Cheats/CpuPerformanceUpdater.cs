using System;
using UnityEngine;
using System.Diagnostics;
using System.Collections.Generic;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Estimates CPU usage by summing processor time across all visible processes between
	/// refreshes.
	/// </summary>
	public class CpuPerformanceUpdater : PerformanceUpdater
	{
		/// <summary>
		/// This is the number of decimal digits to use when displaying the CPU usage value (as a percentage)
		/// </summary>
		private const int NB_DECIMAL = 1;

		/// <summary>
		/// This is the amount of time to wait between performance metrics updated (in seconds)
		/// </summary>
		private const double UPDATE_INTERVAL_IN_SECONDS = 1;

		private readonly CheatsPerformanceMetricsView View;

		private string CpuUsage;

		private System.DateTime CpuLastUpdate = System.DateTime.Now;

		private double CpuElapsedMilliseconds;

		// This is the dictionary for the ProcessInfo of the all the processes
		private readonly Dictionary<int, ProcessInfo> ProcessInfoDictionary = new Dictionary<int, ProcessInfo>();

		public CpuPerformanceUpdater(CheatsPerformanceMetricsView view)
		{
			View = view;
		}

		public void UpdateData()
		{
			System.DateTime now = System.DateTime.Now;
			// Throttled to roughly one refresh per second because enumerating processes is costly.
			if (now.Subtract(CpuLastUpdate).TotalSeconds > UPDATE_INTERVAL_IN_SECONDS)
			{
				CpuElapsedMilliseconds = now.Subtract(CpuLastUpdate).TotalMilliseconds;
				CpuLastUpdate = now;
				UpdateCpuUsage();
			}
		}

		public void UpdateView()
		{
			View.TotalCpuUsageText.text = CpuUsage;
		}

		private void UpdateCpuUsage()
		{
			Process[] allProcesses = Process.GetProcesses();
			double cpuUsageTotals = 0;
			foreach (Process proc in allProcesses)
			{
				try
				{
					ProcessInfo processInfo = GetProcessInfoById(proc.Id);
					if (processInfo == null)
					{
						// A process seen for the first time contributes its whole lifetime
						// processor time, so the first sample after startup is inflated.
						processInfo = new ProcessInfo(proc.Id, proc.TotalProcessorTime.TotalMilliseconds);
						ProcessInfoDictionary.Add(proc.Id, processInfo);
						cpuUsageTotals += processInfo.CpuUsage;
					}
					else
					{
						// Adds time since the previous sample, before CpuUsage takes the new value.
						cpuUsageTotals += (proc.TotalProcessorTime.TotalMilliseconds - processInfo.CpuUsage);
						processInfo.OldCpuUsage = processInfo.CpuUsage;
						processInfo.CpuUsage = proc.TotalProcessorTime.TotalMilliseconds;
					}
				}
				catch (System.Exception)
				{
					// catch the exception to eat it due to the process exited or access denied problem
					continue;
				}
			}

			// Computing percentage of the elapsed time across all logical cores
			double percentageCpuUsage = cpuUsageTotals / (CpuElapsedMilliseconds * System.Environment.ProcessorCount) * 100;

			// Sanity checking here, avoiding infinity values as an example
			CpuUsage = (percentageCpuUsage > 1000 || percentageCpuUsage < 0) ? string.Empty : percentageCpuUsage.ToString("f" + UnityEngine.Mathf.Clamp(NB_DECIMAL, 0, 10));
		}

		private ProcessInfo GetProcessInfoById(int id)
		{
			return ProcessInfoDictionary.ContainsKey(id) ? ProcessInfoDictionary[id] : null;
		}
	}
}
