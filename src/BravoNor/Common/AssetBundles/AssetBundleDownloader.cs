/*
 * Downloads one asset-bundle group at a time through a state machine that a coroutine polls once
 * per frame. A request first fetches the group's version file and group file. It then queues each
 * bundle that the cache holds neither cached nor staged. Worker coroutines take items from the
 * shared PendingDownloads queue through GetBundleToDownload, and report through OnWorkerError and
 * OnWorkerFinished. When all workers are done, every group entry is checked against the cache,
 * staged entries are committed unless the request is stage-only, and the request's completion
 * callback runs. Errors lead either to a retry state or to an early completion with cache changes
 * reverted.
 */
using System;
using strange.extensions.injector.api;
using System.Collections.Generic;
using Newtonsoft.Json;
using BravoNor.AssetBundles;
using BravoNor.CopernicusEvents;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Common.AssetBundles
{
	public class AssetBundleDownloader
	{
		/// <summary>
		/// Completion callbacks take no arguments. The same callback runs after success, after
		/// cancellation, after an older version ends the request early, and after a bail-out on
		/// error.
		/// </summary>
		public delegate void AbCompleteCallback();
		
		/// <summary>
		/// Invalid is only a sentinel. Update uses it to force at least one pass of its inner loop,
		/// and SuspendActions parks State there so that no case matches until ResumeActions.
		/// </summary>
		private enum DownloadState
		{
			Invalid,
			WaitingForRequest,
			DownloadMetadata,
			StartAssetBundleDownload,
			WaitForDownloadWorkersToFinish,
			WaitingForRetry,
			WaitingToConfirmMobileDownload
		}

		private DownloadState State { get; set; } = DownloadState.WaitingForRequest;

		[Inject]
		public AssetBundleCacheInterface BundleCache { private get; set; }

		[Inject]
		public ChannelLogger Logger { get; set; }

		[Inject]
		public AsyncScheduler AsyncScheduler { get; set; }

		[Inject]
		public NimbleNetwork NimbleNetwork { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }
		
		[Inject]
		public ShowGenericMessageBoxSignal ShowGenericMessageBoxSignal { private get; set; }

		[Inject]
		public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }
		
		[Inject]
		public CopernicusClient CopernicusClient { private get; set; }
		
		[Inject]
		public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }
		
		[Inject]
		public IReachabilityDetector NetworkReachabilityDetector { private get; set; }
		
		[Inject]
		public Stopwatch Stopwatch { private get; set; }

		/// <summary>
		/// Runs once after injection. The Update loop it schedules never exits, so it keeps polling
		/// for requests for the object's whole life.
		/// </summary>
		[PostConstruct]
		public void PostConstruct()
		{
			// Kick off an Update coroutine
			AsyncScheduler.ScheduleCoroutine(Update());
		}

		/// <summary>
		/// Only one request is held at a time, and a second one is dropped with an error rather
		/// than queued. Update picks up the request on its next pass in WaitingForRequest.
		/// </summary>
		public void RequestBundles(AssetBundleDownloadRequest request)
		{
			if (PendingRequest != null)
			{
				Logger.LogError("DOWNLOADS", "Trying to submit a request while one is already in flight! Ignoring new request.");
				return;
			}

			PendingRequest = request;

			// Send metric for most bundle downloads
			SendMetric("Bundles");
		}

		/// <summary>
		/// Only sets a flag and empties the queue, so workers get no more items. The request
		/// completes in Update once the active worker count is zero, or straight away from
		/// WaitingForRetry.
		/// </summary>
		public void CancelRequest()
		{
			if (PendingRequest == null)
			{
				Logger.LogVerbose("DOWNLOADS", "Trying to cancel AssetBundleDownloader when nothing is pending.");
				return;
			}
			
			Cancelled = true;
			PendingDownloads.Clear();
		}

		/// <summary>
		/// Allowed only from WaitingForRetry or WaitingToConfirmMobileDownload. It restarts at the
		/// metadata step, fetching the version and group files again, rather than resuming bundle
		/// downloads.
		/// </summary>
		public void Retry()
		{
			if (State != DownloadState.WaitingForRetry && State != DownloadState.WaitingToConfirmMobileDownload)
			{
				Logger.LogError("DOWNLOADS", "Retry called at an unexpected time! Ignoring.");
				return;
			}

			SetState(DownloadState.DownloadMetadata);
		}

		// This method is part of this class, and not part of the PendingRequest, in order to
		// avoid lifetime issues due to PendingRequests being nulled out as soon as it is done
		// being processed (This method is called AFTER that null assignment).
		public void AddDownloadCompleteCallback(AbCompleteCallback callback)
		{
			if (PendingRequest == null)
			{
				Logger.LogError("DOWNLOADS", "Tried to add download-complete callback when no request is pending.");
				return;
			}

			// Callbacks accumulate on the request's event, so each call adds one more invocation
			// at completion.
			PendingRequest.OnDownloadComplete += callback;
		}

		public bool NeedsRetry()
		{
			return State == DownloadState.WaitingForRetry;
		}

		public bool IsDownloadingBundles()
		{
			// True only while workers are fetching bundles, not metadata. PreDownloadState records
			// which state led into the wait.
			return State == DownloadState.WaitForDownloadWorkersToFinish && PreDownloadState == DownloadState.StartAssetBundleDownload;
		}

		public float GetDownloadPercentage()
		{
			// Returns 0 while no group is loaded (the metadata phase) and whenever the queue is
			// empty. Example: 10 bundles in the group with 4 still queued gives 1 - 4/10 = 0.6.
			// The divisor is the whole group while the queue holds only uncached bundles, so the
			// value starts above 0 when some bundles are already cached.
			if (PendingDownloads == null || PendingDownloads.Count == 0 || CurrentGroup == null || CurrentGroup.Contents == null)
			{
				return 0f;
			}

			return 1 - PendingDownloads.Count / (float)CurrentGroup.Contents.Count;
		}

		public List<string> GetErrorMessages()
		{
			// Returns the live list, not a copy. It is cleared whenever the metadata or bundle
			// phase starts.
			return DownloadErrors;
		}

		/// <summary>
		/// Sets State and runs that state's entry actions at once. Update acts on the new state in
		/// the same frame because its inner loop repeats while State keeps changing. Entering the
		/// wait state first saves the previous state, so the wait knows which phase its workers
		/// were running.
		/// </summary>
		private void SetState(DownloadState newState)
		{
			Logger.LogVerbose("DOWNLOADS", $"Changing from state {State} to state {newState}");
			if (newState == DownloadState.WaitForDownloadWorkersToFinish)
			{
				PreDownloadState = State;
			}
			State = newState;
			
			switch (State)
			{
				case DownloadState.WaitingForRequest:
				{
					// Back to idle. Resetting these makes the next request ask again about
					// cellular data and start uncancelled.
					ConfirmedCellDataDownload = false;
					Cancelled = false;
					break;
				}
				
				case DownloadState.DownloadMetadata:
				{
					Stopwatch.SnapshotTime();
					
					var groupFilename = AssetBundleUtilities.GetBundleGroupFilename(PendingRequest.AssetBundleGroupName);
					var versionFile = groupFilename + ".version";

					DownloadErrors.Clear();

					PendingDownloads = new Queue<WorkerDownloadInfo>();
					CurrentGroup = null;
					
					// The version file is queued before the group file, so its handler can empty
					// the queue and drop the group file when the version is unchanged.
					PendingDownloads.Enqueue(new WorkerDownloadInfo
						{Uri = PendingRequest.UriCreator.CreateUriForFile(versionFile), IsAssetBundle = false, OnItemDownloaded = OnMetadataVersionDownloaded});
					PendingDownloads.Enqueue(new WorkerDownloadInfo {Uri = PendingRequest.UriCreator.CreateUriForFile(groupFilename), IsAssetBundle = false, OnItemDownloaded = OnMetadataDownloaded});
					break;
				}
				
				case DownloadState.StartAssetBundleDownload:
				{
					DownloadErrors.Clear();

					var groupFilename = AssetBundleUtilities.GetBundleGroupFilename(PendingRequest.AssetBundleGroupName);

					Logger.LogVerbose("DOWNLOADS", $"Reading {groupFilename}");
					CurrentGroup = AssetBundleUtilities.Read<AssetBundleGroup>(AssetBundleUtilities.GetBundleGroupFilePath(PendingRequest.AssetBundleGroupName));
					
					// When the stored group file cannot be read, its stored version is deleted and
					// metadata is fetched again. The version check then compares against the
					// default of -1, so any version above -1 downloads the group file anew.
					if (CurrentGroup == null)
					{
						Logger.LogError("DOWNLOADS", $"Failed read abg for group '{groupFilename}'!");
						var prefKey = "AssetBundleGroupVersion." + groupFilename;
						PlayerPrefsProvider.DeleteKey(prefKey);
						SetState(DownloadState.DownloadMetadata);
						return;
					}
					
					Logger.LogVerbose("DOWNLOADS", "Printing contents for group:");
					foreach (var bundleInfo in CurrentGroup.Contents)
					{
						Logger.LogVerbose("DOWNLOADS", $"{bundleInfo.Name} ({bundleInfo.Version})");
					}
					
					// Filter out any bundles that the cache already has a matching version of
					var filteredBundles = CurrentGroup.Contents.FindAll(bundleInfo =>
						!BundleCache.IsVersionCached(bundleInfo.Name, bundleInfo.Version) && !BundleCache.IsVersionStaged(bundleInfo.Name, bundleInfo.Version));

					PendingDownloads = new Queue<WorkerDownloadInfo>(filteredBundles.Count);
					foreach (var bundleInfo in filteredBundles)
					{
						PendingDownloads.Enqueue(new WorkerDownloadInfo
						{
							Uri = PendingRequest.UriCreator.CreateUriForFile(bundleInfo.Name),
							Name = bundleInfo.Name,
							Version = bundleInfo.Version,
							IsAssetBundle = true,
							OnItemDownloaded = OnAssetBundleDownloaded
						});
					}
					
					Logger.LogVerbose("DOWNLOADS", $"{PendingDownloads.Count} downloads queued out of {CurrentGroup.Contents.Count} in group");

					// The check runs only when the request allows it, something is queued, and the
					// request's base URI (built from an empty file name) starts with "http" in any
					// case. That prefix also covers https, so local sources never prompt.
					bool doNetworkCheck = !PendingRequest.DontCheckNetwork
					                      && PendingDownloads.Count > 0
					                      && PendingRequest.UriCreator.CreateUriForFile(string.Empty).StartsWith("http", StringComparison.InvariantCultureIgnoreCase);
					if (doNetworkCheck)
					{
						DoNetworkCheck();
					}
					
					break;
				}
			}
		}

		private System.Collections.IEnumerator Update()
		{
			while (true)
			{
				var lastState = DownloadState.Invalid;
				// lastState starts as Invalid, so the current state is handled at least once per
				// frame, unless State itself is Invalid after SuspendActions. The loop repeats
				// until a pass leaves State unchanged, so several transitions can finish in one
				// frame.
				while (lastState != State)
				{
					lastState = State;
					switch (State)
					{
						case DownloadState.WaitingForRequest:
						{
							if (PendingRequest != null)
							{
								SetState(DownloadState.DownloadMetadata);
							}
							break;
						}

						case DownloadState.DownloadMetadata:
						{
							// The count is raised here rather than by the worker. The wait state,
							// reached in this same pass, therefore already sees a busy worker.
							++ActiveWorkerCount;
							AsyncScheduler.ScheduleCoroutine(PendingRequest.Worker.Start(this));
							SetState(DownloadState.WaitForDownloadWorkersToFinish);
							break;
						}

						case DownloadState.StartAssetBundleDownload:
						{
							// MaxDownloads workers share one queue. For example, 3 starts three
							// workers and raises ActiveWorkerCount by 3, and each OnWorkerFinished
							// call lowers it by one.
							for (var i = 0; i < PendingRequest.MaxDownloads; i++)
							{
								++ActiveWorkerCount;
								AsyncScheduler.ScheduleCoroutine(PendingRequest.Worker.Start(this));
							}

							SetState(DownloadState.WaitForDownloadWorkersToFinish);

							break;
						}

						case DownloadState.WaitingForRetry:
						{
							if (Cancelled)
							{
								ProcessCancelRequest();
							}
							break;
						}

						case DownloadState.WaitForDownloadWorkersToFinish:
						{
							// Wait until all the workers are finished downloading
							if (ActiveWorkerCount > 0)
							{
								break;
							}

							// Cancellation is checked before errors, so a cancelled request
							// completes through ProcessCancelRequest even if a worker failed.
							if (Cancelled)
							{
								ProcessCancelRequest();
								break;
							}
							// Any worker error ends the wait here, and verification and commit are
							// skipped.
							if (DownloadErrors.Count > 0)
							{
								SetRetryStateOrBail();
								break;
							}
							
							// It shouldn't be possible to hit this, but just in case...
							if (PendingDownloads.Count > 0)
							{
								Logger.LogError("DOWNLOADS", $"Workers finished for '{PendingRequest.AssetBundleGroupName}' without error, but there are still pending downloads!");
								SetState(DownloadState.DownloadMetadata);
							}

							// After the bundle phase, every group entry must be cached or staged.
							// Staged entries go through AddStagedCacheEntry unless the request is
							// stage-only.
							if (PreDownloadState == DownloadState.StartAssetBundleDownload)
							{
								// Verify the cache contains all the bundles
								var error = false;
								foreach (var abInfo in CurrentGroup.Contents)
								{
									if (!BundleCache.IsVersionCached(abInfo.Name, abInfo.Version))
									{
										if (!BundleCache.IsVersionStaged(abInfo.Name, abInfo.Version))
										{
											Logger.LogError("DOWNLOADS", $"Workers finished without error, but {abInfo.Name} is not in cache!");
											error = true;
										}
										else if (!PendingRequest.StageOnly)
										{
											// Stage-only has the effect of not adding to the cache, and so it gets downloaded again.
											BundleCache.AddStagedCacheEntry(abInfo.Name, abInfo.Version);
										}
									}
								}

								if (error)
								{
									// One missing bundle reverts all staged changes and waits for
									// Retry, which starts again at the metadata step.
									BundleCache.RevertCacheChanges();
									SetState(DownloadState.WaitingForRetry);
								}
								else
								{
									// Elapsed seconds become whole milliseconds by truncation; for
									// example, 2.3456 becomes 2345.
									var duration = (int) (Stopwatch.GetElapsedTime() * 1000);
									SendMetric("Complete", duration, BundleCache.PendingEntryCount);
									
									// Commit the downloaded bundles into the cache and update the group version
									if (!PendingRequest.StageOnly)
									{
										var abgFilename = AssetBundleUtilities.GetBundleGroupFilename(PendingRequest.AssetBundleGroupName);
										var versionKey = "AssetBundleGroupVersion." + abgFilename;
										var currentGroupVersion = PlayerPrefsProvider.GetInt(versionKey, -1);
										// The group version that OnMetadataDownloaded saved to
										// PlayerPrefs is staged under that same key.
										// HasDownloadedAnAppropriateVersion later reads it from
										// the cache.
										BundleCache.AddStagedCacheEntry(versionKey, currentGroupVersion);
										BundleCache.CommitCacheChanges();
									}

									// The request is detached and the state reset before the
									// callback runs, so the callback can submit a new request
									// without it being rejected.
									var oldRequest = PendingRequest;
									PendingRequest = null;

									SetState(DownloadState.WaitingForRequest);
									oldRequest.OnDownloadComplete();
								}
							}
							else
							{
								// A finished metadata phase always moves on to bundles. When the
								// version was unchanged and only the version file was fetched, the
								// group file read is the one stored earlier.
								SetState(DownloadState.StartAssetBundleDownload);
							}
							break;
						}
					}
				}
				// Yielding null resumes the loop on the next frame.
				yield return null;
			}
		}

		private void ProcessCancelRequest()
		{
			// Detaches the request before its callback runs. Staged cache changes are left as they
			// are on this path.
			var oldRequest = PendingRequest;
			PendingRequest = null;

			SetState(DownloadState.WaitingForRequest);
			oldRequest.OnDownloadComplete();
		}

		private bool HasDownloadedAnAppropriateVersion()
		{
			var groupFilename = AssetBundleUtilities.GetBundleGroupFilename(PendingRequest.AssetBundleGroupName);
			var prefKey = "AssetBundleGroupVersion." + groupFilename;
			
			int? version = BundleCache.GetCachedVersion(prefKey);
			Logger.LogVerbose("DOWNLOADS", $"{prefKey} previously downloaded version {version} (min version is {300})");
			// The group counts as usable only when the cache holds a version of at least 300 under
			// the group's key. A stored 299 fails, 300 passes, and a missing entry fails.
			return version.HasValue && version.Value >= 300;
		}

		private void SetRetryStateOrBail()
		{
			// On error, the request still completes, with staged changes reverted, when a recent
			// enough group is already cached or the request asks to quit on failure. Otherwise it
			// waits for Retry.
			if (HasDownloadedAnAppropriateVersion() || PendingRequest.QuitOnFailure)
			{
				var oldRequest = PendingRequest;
				PendingRequest = null;
			
				BundleCache.RevertCacheChanges();
				SetState(DownloadState.WaitingForRequest);
				oldRequest.OnDownloadComplete();
			}
			else
			{
				SetState(DownloadState.WaitingForRetry);
			}
		}

		// Called by a worker
		public WorkerDownloadInfo GetBundleToDownload()
		{
			// If there was an error, don't give the worker more work to do
			if (DownloadErrors.Count > 0 || PendingDownloads.Count == 0)
			{
				return null;
			}
			
			// Items leave in the order they were queued, so in the metadata phase the version file
			// comes before the group file.
			return PendingDownloads.Dequeue();
		}

		private void OnMetadataVersionDownloaded(WorkerDownloadInfo download, string text)
		{
			var groupFilename = AssetBundleUtilities.GetBundleGroupFilename(PendingRequest.AssetBundleGroupName);
			var prefKey = "AssetBundleGroupVersion." + groupFilename;
			// The stored version defaults to -1. An older download ends the request at once, an
			// equal one empties the queue so the group file is skipped, and a newer one leaves the
			// group file queued. Example: stored 12 with downloaded 13 keeps it, and downloaded 12
			// drops it.
			var currentVersion = PlayerPrefsProvider.GetInt(prefKey, -1);
			
			// Parse the version
			if (!int.TryParse(text, out NewMetadataVersion))
			{
				// OnWorkerError adds to the error list
				OnWorkerError(download.Uri,$"Failed to parse {download.Uri}!");
				SetState(DownloadState.WaitingForRetry);
			}
			
			Logger.LogVerbose("DOWNLOADS", $"Found version {NewMetadataVersion}, current version is {currentVersion}");

			if (NewMetadataVersion < currentVersion)
			{
				var oldRequest = PendingRequest;
				PendingRequest = null;
				PendingDownloads.Clear();
				SetState(DownloadState.WaitingForRequest);
				oldRequest.OnDownloadComplete();				
			}
			// Otherwise, we don't need to update - clear the .abg download from the list
			else if (NewMetadataVersion == currentVersion)
			{
				PendingDownloads.Clear();
			}
		}

		private void OnMetadataDownloaded(WorkerDownloadInfo download, string text)
		{
			var groupFilename = AssetBundleUtilities.GetBundleGroupFilename(PendingRequest.AssetBundleGroupName);
			var prefKey = "AssetBundleGroupVersion." + groupFilename;

			// The group file is written locally for StartAssetBundleDownload to read. Storing
			// NewMetadataVersion relies on the version file having been handled first.
			AssetBundleUtilities.Write(AssetBundleUtilities.GetBundleGroupFilePath(PendingRequest.AssetBundleGroupName), text);
			PlayerPrefsProvider.SetInt(prefKey, NewMetadataVersion);
		}

		private void OnAssetBundleDownloaded(WorkerDownloadInfo download, string text)
		{
			Logger.LogVerbose("DOWNLOADS", $"Downloaded {download.Uri} to {AssetBundleUtilities.GetPathForBundle(download.Uri, download.Version)}");
			// These are checks only: a bundle missing from the staged set is logged as an error
			// and an already cached one as a warning, and neither stops the downloads.
			if (!BundleCache.IsVersionStaged(download.Name, download.Version))
			{
				Logger.LogError("DOWNLOADS", $"Worker says {download.Name} was downloaded, but it isn't in downloaded!");
			}

			if (BundleCache.IsVersionCached(download.Name, download.Version))
			{
				// We shouldn't ever download a bundle we already have
				Logger.LogWarning("DOWNLOADS", $"Downloaded bundle '{download.Name}', but it was already cached!");
			}
		}

		public void OnWorkerError(string url, string error)
		{
			Logger.LogError("DOWNLOADS", error);
			// An error stops GetBundleToDownload from handing out more work. It also sends the
			// wait state to SetRetryStateOrBail once all workers finish.
			DownloadErrors.Add(error);

			// Send a 'Failure' metric
			string assetBundleUrl = url;
			string errorMessage = error;
			SendMetric("Failure", 0, 0, assetBundleUrl, errorMessage);
		}

		// Called by a worker when it has completed a download (This does not need to be error-free)
		public void OnWorkerFinished()
		{
			// Each started worker has to call this once, because the wait state advances only when
			// the count returns to zero.
			--ActiveWorkerCount;
		}

		private void DoNetworkCheck()
		{
			// Prompts at most once per request, since the confirmation is reset only in
			// WaitingForRequest, and Wi-Fi skips it. Because this runs inside SetState for the
			// bundle phase, switching state keeps Update from starting workers until the button
			// calls Retry. Retry refetches metadata and reaches this check again with the
			// confirmation set.
			if (ConfirmedCellDataDownload)
			{
				return;
			}
			
			bool isNetworkWifi = NimbleNetwork.IsNetworkWifi();
			if (isNetworkWifi)
			{
				return;
			}
			
			// Prompts when the status is OK or reported dead. Any other status lets the downloads
			// go ahead without asking.
			if (NimbleNetwork.IsNetworkStatusOk() || NimbleNetwork.GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_DEAD)
			{
				SetState(DownloadState.WaitingToConfirmMobileDownload);

				var messageParameters = new GenericMessageBoxParameters
				{
					ButtonText = LocalizationMapper.TranslateString("ASSET_BUNDLE_DOWNLOAD_CONFIRM"),
					MessageText = LocalizationMapper.TranslateString("ASSET_BUNDLE_DOWNLOAD_WARNING"),
					OnButtonTapped = () =>
					{
						// The tap closes the message screen, records consent for this request and
						// restarts through Retry.
						ScreenLoader.PopScreen();

						ConfirmedCellDataDownload = true;

						Retry();
					},
					ShowBackground = false
				};
				ShowGenericMessageBoxSignal.Dispatch(messageParameters);
			}
		}

		private void SendMetric(string eventType, int downloadDurationMilliseconds = 0, int downloadCount = 0, string assetBundleUrl = null, string errorMessage = null)
		{
			// Nothing is sent until the metrics client is initialized.
			if (!CopernicusClient.IsInitialized())
			{
				Logger.LogVerbose("DOWNLOADS", "Skipping Copernicus reporting due to not CopernicusClient not being ready yet!");
				return;
			}
			
			var payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.Patch);
			
			payload["EventType"] = eventType;
			payload["DownloadDuration"] = downloadDurationMilliseconds;
			payload["DownloadCount"] = downloadCount;
			payload["AssetBundlePath"] = assetBundleUrl;
			payload["ErrorMessage"] = errorMessage;
			payload["AssetBundleVersion"] = BravoNor.Game.CurrentAssetVersion.Version;
			// Reads PendingRequest, so this needs a request pending. The error code and byte size
			// are always sent as 0.
			payload["GroupName"] = PendingRequest.AssetBundleGroupName;
			payload["OnWifi"] = NetworkReachabilityDetector.IsOnWifi;
			
			payload["ErrorCode"] = 0;
			payload["DownloadSizeBytes"] = 0;
			
			CopernicusClient.SendMetric(CopernicusTables.Patch, payload);
		}

		/// <summary>
		/// Set only when entering the wait state. It tells the wait whether the finished workers
		/// fetched metadata or bundles.
		/// </summary>
		private DownloadState PreDownloadState;
		/// <summary>
		/// Saved by SuspendActions and restored by ResumeActions. It holds WaitingForRequest if
		/// ResumeActions is called first.
		/// </summary>
		private DownloadState SuspendedState = DownloadState.WaitingForRequest;
		private AssetBundleDownloadRequest PendingRequest;
		
		private readonly List<string> DownloadErrors = new List<string>();
		
		/// <summary>
		/// The shared work queue: replaced at the start of each phase, emptied by cancel and by the
		/// version check, and drained by workers.
		/// </summary>
		private Queue<WorkerDownloadInfo> PendingDownloads;
		private AssetBundleGroup CurrentGroup;
		
		/// <summary>
		/// Raised in Update for each scheduled worker and lowered by OnWorkerFinished. The wait
		/// state proceeds only at zero.
		/// </summary>
		private int ActiveWorkerCount;
		
		private bool ConfirmedCellDataDownload;

		/// <summary>
		/// Parsed from the version file and kept until OnMetadataDownloaded stores it with the
		/// group file.
		/// </summary>
		private int NewMetadataVersion;
		
		private bool Cancelled;

		public void SuspendActions()
		{
			// Parks State at Invalid, which no Update case handles, so nothing advances. SetState
			// is bypassed, so no entry actions run, and workers already running are not stopped.
			SuspendedState = State;
			State = DownloadState.Invalid;
		}

		public void ResumeActions()
		{
			// Restores the saved state directly without rerunning its entry actions. Update
			// handles it again on its next frame.
			State = SuspendedState;
		}
	}
}
