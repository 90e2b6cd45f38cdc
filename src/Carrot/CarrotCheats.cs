/*
 * Collects debug text from three places into the multi-log system. CarrotActionLog takes explicit
 * Add calls. CarrotDebugLog listens to Unity's log callback while enabled and maps each LogType to
 * a CarrotLogVerbosity. CarrotDebugResponse keeps one replaceable text per name and evicts the
 * least recently updated names beyond MaxResponses. The two log components register their data
 * with CarrotMultiLogSystem in Start and unregister in OnDestroy, while each response registers
 * when it is created. Text is only recorded in debug builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using UnityEngine.UI;
using BravoNor.Utilities;

namespace Carrot
{
    [AddComponentMenu("Carrot/Cheats/Carrot Action Log")]
    public class CarrotActionLog : SingletonMonoBehaviour<CarrotActionLog>
    {
        /// <summary>
        /// Entry buffer shown in the multi-log system under the name set in Start; its string Add
        /// overloads trim it to MaxEntryLimit entries.
        /// </summary>
        public CarrotSingleLogData Data = new CarrotSingleLogData();

        public void Start()
        {
            Data.Name = "Action Log";
            // Attach registers only if CarrotMultiLogSystem already exists at this moment, and its
            // false result is ignored here, so the data then stays unregistered.
            Data.Attach();
        }

        protected override void OnDestroy()
        {
            Data.Detach();
        }

        public void Add(string text)
        {
            // Outside debug builds the text is dropped here; Data.Add performs the same check
            // again.
            if (UnityEngine.Debug.isDebugBuild) 
            {
                Data.Add(text, CarrotLogVerbosity.Info);
            }
        }

        /// <summary>
        /// Same as Add(string), but the caller picks the verbosity, which controls the color tags
        /// when the log is rendered as rich text.
        /// </summary>
        public void Add(string text, CarrotLogVerbosity verbosity)
        {
            if (UnityEngine.Debug.isDebugBuild) 
            {
                Data.Add(text, verbosity);
            }
        }
    }

    [AddComponentMenu("Carrot/Cheats/Carrot Debug Log")]
    public class CarrotDebugLog : MonoBehaviour
    {
        public CarrotSingleLogData Data = new CarrotSingleLogData();

        public void Start()
        {
            Data.Name = "Debug Log";
            Data.Attach();
        }

        void OnDestroy()
        {
            Data.Detach();
        }

        void OnEnable()
        {
            // Subscribes only in debug builds; OnDisable unsubscribes under the same condition, so
            // subscription and removal stay paired.
            if (UnityEngine.Debug.isDebugBuild) 
            {
                Application.logMessageReceived += HandleLog;
            }
        }

        void OnDisable() 
        {
            if (UnityEngine.Debug.isDebugBuild) 
            {
                Application.logMessageReceived -= HandleLog;
            }
        }

        /// <summary>
        /// Receives every message Unity logs while this component is enabled; the stack trace is
        /// discarded and only the message text is stored.
        /// </summary>
        void HandleLog(string message, string stackTrace, LogType type) 
        {
            Data.Add(message, ConvertLogTypeToVerbosity(type));
        }

        CarrotLogVerbosity ConvertLogTypeToVerbosity(LogType type)
        {
            // Assert, Error and Exception all become Error, Warning becomes Warn, and Log or any
            // unlisted value falls back to Info.
            switch (type)
            {
                case LogType.Assert: return CarrotLogVerbosity.Error;
                case LogType.Error: return CarrotLogVerbosity.Error;
                case LogType.Exception: return CarrotLogVerbosity.Error;
                case LogType.Log: return CarrotLogVerbosity.Info;
                case LogType.Warning: return CarrotLogVerbosity.Warn;
            }

            return CarrotLogVerbosity.Info;
        }
    }

    [AddComponentMenu("Carrot/Cheats/Carrot Debug Response")]
    public class CarrotDebugResponse : SingletonMonoBehaviour<CarrotDebugResponse>
    {
        /// <summary>
        /// Wraps one named CarrotSimpleTextLog and stamps LastUpdateTime on every text change,
        /// which is what eviction sorts by.
        /// </summary>
        protected class Response
        {
            public float LastUpdateTime;

            private CarrotSimpleTextLog SimpleLog;

            /// <summary>
            /// The time is stamped at construction, so a new response counts as the freshest one
            /// even before any text is set.
            /// </summary>
            public Response(string name) { SimpleLog = new CarrotSimpleTextLog(name); LastUpdateTime = Time.time; }

            public string Name { get { return SimpleLog.Name; } }
            public void Attach() { SimpleLog.Attach(); }
            public void Detach() { SimpleLog.Detach(); }

            public void SetText(string text) 
            {
                SimpleLog.Text = text;
                LastUpdateTime = Time.time;
            }
        }

        /// <summary>
        /// Searched linearly by name; when the count exceeds the limit, ConstrainResponseCount
        /// re-sorts this list oldest-first.
        /// </summary>
        private List<Response> Responses = new List<Response>();

        public int MaxResponses = 10;

        public void Start()
        {
        }

        protected override void OnDestroy()
        {
            foreach (var response in Responses)
            {
                response.Detach();
            }
        }

        /// <summary>
        /// The first call with a given name creates and attaches a response, and later calls
        /// overwrite its text. Every call refreshes that name's timestamp, which protects it from
        /// eviction.
        /// </summary>
        public void SetText(string name, string text)
        {
            if (!UnityEngine.Debug.isDebugBuild) 
            {
                return;
            }

            Response response = Find(name);
            if (response == null)
            {
                response = CreateNewResponse(name);
            }
            
            if (response != null)
            {
                response.SetText(text);
            }
        }

        private Response CreateNewResponse(string name)
        {
            Response result = new Response(name);
            result.Attach();

            Responses.Add(result);
            // The new response carries the current Time.time, so eviction removes older responses
            // ahead of it.
            ConstrainResponseCount();
            
            return result;
        }

        /// <summary>
        /// Sorts ascending by LastUpdateTime so index 0 is the stalest, then removes from the
        /// front. With 10 allowed and 11 present, one is removed. A removed response is
        /// detached from the log system first.
        /// </summary>
        private void ConstrainResponseCount()
        {
            if (Responses.Count > MaxResponses)
            {
                Responses.Sort((resp1, resp2) => { return resp1.LastUpdateTime.CompareTo(resp2.LastUpdateTime); } );
                while (Responses.Count > MaxResponses)
                {
                    Responses[0].Detach();
                    Responses.RemoveAt(0);
                }
            }
        }
        
        private Response Find(string name)
        {
            // Returns null when no response has this name; the comparison is exact string
            // equality.
            return Responses.Find(response => { return response.Name == name; } );
        }
    }
}
