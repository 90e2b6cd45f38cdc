/*
 * Finds, prunes, uploads and continuously writes log history files. LogHistoryCollectionProvider
 * scans the history folder and sorts the files newest-access first. LogHistoryCleaner deletes
 * every entry of that list except index 0. LogUploader reads one file and posts its text to a URL
 * ending in a short pseudo-guid, then reports through a callback that receives one shared result
 * object. LoggerHistoryUpdater creates a persistor and runs one cached coroutine that calls
 * Persist each frame while logging is on. The cleaner and updater catch exceptions and log them on
 * the HISTORY_LOGGING channel instead of rethrowing.
 */
using BravoNor.Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BravoNor.Utilities;

namespace BravoNor.Common
{
    /// <summary>
    /// ToString brackets each header field and ends with a space, e.g. "[t][Net][Error] lost " for
    /// channel Net, level Error and message "lost".
    /// </summary>
    public struct LogEntry
    {
        public string Timestamp;
        public string Channel;
        public ChannelLoggerLevel LogLevel;
        public string Message;

        public override string ToString()
        {
            return $"[{Timestamp}][{Channel}][{LogLevel}] {Message} ";
        }
    }

    public class LogHistoryCleaner
    {
        public const int MAX_LOGS = 1;
        [Inject] public FileSystem Files { private get; set; }
        [Inject] public LogHistoryCollectionProvider LogCollectionProvider { private get; set; }
        [Inject] public ChannelLogger Logger { private get; set; }

        /// <summary>
        /// The provider's list is ordered newest first, so the loop runs from the last index down
        /// to 1 and the most recently accessed file survives; with 4 files it deletes indices 3, 2
        /// and 1, and with 0 or 1 file it deletes nothing. One exception, from listing or from any
        /// delete, ends the loop, so the remaining files stay until the next call.
        /// </summary>
        public virtual void CleanOutOldLogs()
        {
            try
            {
                List<LogHistoryItem> logsCollection = LogCollectionProvider.GetLogHistoryCollection();
                for (int i = logsCollection.Count - 1; i > 0; i--)
                {
                    string path = logsCollection[i].FilePath;
                    Files.DeleteFile(path);
                }
            }
            catch (Exception e)
            {
                Logger.LogError("HISTORY_LOGGING", e.ToString());
            }
        }
    }

    public class LogHistoryItem
    {
        public string FilePath;
        public string FileName;
        /// <summary>
        /// CreateFromPath leaves this at its default; GetLogHistoryCollection fills it in, and the
        /// sort depends on it.
        /// </summary>
        public DateTime LastAccess;

        /// <summary>
        /// FileName drops both directory and extension, e.g. "logs/run.txt" gives "run".
        /// </summary>
        public static LogHistoryItem CreateFromPath(string path)
        {
            return new LogHistoryItem
            {
                FilePath = path,
                FileName = Path.GetFileNameWithoutExtension(path),
            };
        }
    }

    public class LogHistoryCollectionProvider
    {
        /// <summary>
        /// Matches every file name, and TopDirectoryOnly keeps subfolders out of the scan.
        /// </summary>
        public const string SEARCH_PATTERN = "*.*";

        [Inject] public FileSystem FileSystem { private get; set; }
        [Inject] public Application.FilePaths Paths { private get; set; }

        public virtual List<LogHistoryItem> GetLogHistoryCollection()
        {
            List<LogHistoryItem> collection = new List<LogHistoryItem>();
            string path = Paths.GetHistoryLoggingPath();
            var logFiles = FileSystem.GetFiles(path, SEARCH_PATTERN, SearchOption.TopDirectoryOnly);

            foreach (string logFile in logFiles)
            {
                LogHistoryItem logHistoryItem = LogHistoryItem.CreateFromPath(logFile);
                // The access time is read here for each file because the newest-first sort below
                // compares only this field.
                logHistoryItem.LastAccess = FileSystem.GetLastAccessTime(logFile);
                collection.Add(logHistoryItem);
            }
            collection.Sort(CompareByMostRecent);

            return collection;
        }

        /// <summary>
        /// Negating the ascending comparison puts later times first: x at 10:00 and y at 09:00
        /// gives CompareTo 1, returned as -1, so x sorts before y.
        /// </summary>
        private int CompareByMostRecent(LogHistoryItem x, LogHistoryItem y)
        {
            int comparisonResult = x.LastAccess.CompareTo(y.LastAccess);
            return comparisonResult * -1;
        }
    }

    public class LogUploadResult
    {
        public bool IsSuccess;
        public string Url;
        public string ErrorMessage;
    }

    public class LogUploader
    {
        public const string BASE_URL = "https://logs-test.example/dev/v1/s3/";

        [Inject] public GuidGenerator GuidGenerator { private get; set; }
        [Inject] public Multiplayer.Networking.WebRequestProcessor WebRequester { private get; set; }
        [Inject] public Multiplayer.Networking.WebRequestFactory WebRequestFactory { private get; set; }
        [Inject] public FileSystem Files { private get; set; }

        /// <summary>
        /// The whole file is loaded as one string before any request is made; an exception while
        /// loading reaches the caller, and the callback is never called in that case.
        /// </summary>
        public void UploadLog(LogHistoryItem item, Action<LogUploadResult> callback)
        {
            string contents = Files.LoadFile(item.FilePath);

            string url = GenerateUrl();
            SendRequest(callback, url, contents);
        }

        /// <summary>
        /// The pseudo-guid is appended directly to the base, which already ends with a slash, so no
        /// separator is added here.
        /// </summary>
        private string GenerateUrl()
        {
            string part = GuidGenerator.GenerateShortPseudoGuid();
            return $"{BASE_URL}{part}";
        }

        /// <summary>
        /// Url is set before sending, and both handlers write into this same object, so the
        /// callback sees the URL whether the post succeeds or fails.
        /// </summary>
        private void SendRequest(Action<LogUploadResult> callback, string url, string body)
        {
            LogUploadResult result = new LogUploadResult
            {
                Url = url,
            };
            var onSuccess = CreateSuccessHandler(callback, result);
            var onError = CreateFailureHandler(callback, result);
            var request = WebRequestFactory.CreateStringPostRequest(url, body, false, onSuccess, onError);
            WebRequester.Process(request);
        }

        /// <summary>
        /// Failure marks the result unsuccessful and stores the error DTO's ToString text before
        /// calling back.
        /// </summary>
        private static Action<Engine.Dtos.ServerErrorResponseDto> CreateFailureHandler(Action<LogUploadResult> callback, LogUploadResult result)
        {
            var onError = new Action<Engine.Dtos.ServerErrorResponseDto>((x) =>
            {
                result.IsSuccess = false;
                result.ErrorMessage = x.ToString();
                callback(result);
            });
            return onError;
        }

        /// <summary>
        /// The response body x is ignored; success only sets the flag and calls back.
        /// </summary>
        private static Action<string> CreateSuccessHandler(Action<LogUploadResult> callback, LogUploadResult result)
        {
            var onSuccess = new Action<string>((x) =>
            {
                result.IsSuccess = true;
                callback(result);
            });
            return onSuccess;
        }
    }

    public class LoggerHistoryUpdater
    {
        [Inject] public ChannelLoggerHistoryPersistorFactory HistoryPersistorFactory { private get; set; }
        [Inject] public Engine.Utilities.IRoutineRunner RoutineRunner { private get; set; }
        [Inject] public Engine.ChannelLogger Logger { private get; set; }

        private LoggerHistoryPersistor Persistor;
        private bool AlreadyLogging;

        /// <summary>
        /// The iterator is created once so that StartCoroutine and StopCoroutine receive the same
        /// enumerator instance.
        /// </summary>
        public LoggerHistoryUpdater()
        {
            CachedUpdateCoroutine = Update();
        }

        /// <summary>
        /// The flag check stops a second call from creating another persistor or starting the
        /// coroutine again.
        /// </summary>
        public virtual void StartUpdating()
        {
            if (!AlreadyLogging)
            {
                BeginPersisting();
            }
        }

        /// <summary>
        /// The flag is set before Create runs, so if Create throws, the flag stays true with no
        /// coroutine started, and later StartUpdating calls return without retrying.
        /// </summary>
        private void BeginPersisting()
        {
            try
            {
                AlreadyLogging = true;
                Persistor = HistoryPersistorFactory.Create();
            }
            catch (Exception exception)
            {
                Logger.LogError("HISTORY_LOGGING", exception.ToString());
                return;
            }

            RoutineRunner.StartCoroutine(CachedUpdateCoroutine);
        }

        public virtual void StopUpdating()
        {
            AlreadyLogging = false;
            Persistor.Dispose();
            RoutineRunner.StopCoroutine(CachedUpdateCoroutine);
        }

        private readonly IEnumerator CachedUpdateCoroutine;
        /// <summary>
        /// Loops forever and yields once per frame; it calls Persist only while the flag is set, so
        /// after StopUpdating the iterations do nothing.
        /// </summary>
        private IEnumerator Update()
        {
            while (true)
            {
                if (AlreadyLogging)
                {
                    try
                    {
                        Persistor.Persist();
                    }
                    catch (Exception exception)
                    {
                        // Stopping before logging clears the flag and disposes the persistor, so
                        // no later frame calls Persist on it again.
                        StopUpdating();
                        Logger.LogError("HISTORY_LOGGING", exception.ToString());
                    }
                }
                yield return null;
            }
            // ReSharper disable once IteratorNeverReturns
        }

        public virtual bool IsAlreadyLogging()
        {
            return AlreadyLogging;
        }
    }
}
