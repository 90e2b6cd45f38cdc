/*
 * Wraps another HttpResponseSender. When the debug config has a nonzero fake PvP latency, each
 * response or error call is deferred through a tween delayed call; otherwise it is forwarded at
 * once. The injected constructor wraps an ImmediateHttpResponseSender and the shared tween
 * factory, while the other constructor takes both from the caller.
 */
using System.Collections.Generic;
using BestHTTP;
using BravoNor.Cheats;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.NetworkRequest
{
	public class DelayedHttpResponseSender : HttpResponseSender
	{
		private readonly HttpResponseSender WrappedSender;
		private readonly TweenFactory Tweener;
		private readonly DebugConfig Config;

        [Construct]
		public DelayedHttpResponseSender(DebugConfig config)
		{
			Config = config;
			WrappedSender = new ImmediateHttpResponseSender();
			Tweener = TweenFactory.GetInstance();
		}

		public DelayedHttpResponseSender(DebugConfig config, HttpResponseSender responseSender, TweenFactory tweiner)
		{
			Config = config;
			WrappedSender = responseSender;
			Tweener = tweiner;
		}

		public void SendResponseToDelegate(HttpResponseDelegate responseDelegate, HTTPResponse response)
		{
			// The lambda captures the delegate and response, so they are passed on only when the
			// action actually runs.
			ExecuteAction(() => WrappedSender.SendResponseToDelegate(responseDelegate, response));
		}

		public void SendErrorToDelegate(HttpResponseDelegate responseDelegate, int statusCode, IDictionary<string, List<string>> responseHeaders, string errorMessage)
		{
			ExecuteAction(() => WrappedSender.SendErrorToDelegate(responseDelegate, statusCode, responseHeaders, errorMessage));
		}

		private void ExecuteAction(global::System.Action action)
		{
			if (HasDelay())
			{
				float delayInSeconds = GetDelay();
				Tweener.DelayedCall(delayInSeconds, action);
			}
			else
			{	
				action();
			}
		}
		
		private bool HasDelay()
		{
			// Approximately treats values very close to zero as zero, so only a real latency
			// setting adds a delay.
			return !Mathf.Approximately(Config.FakePvpLatencyTimeInMilliseconds, 0);
		}
		
		private float GetDelay()
		{
			// Converts the configured milliseconds into the seconds that DelayedCall receives.
			return Config.FakePvpLatencyTimeInMilliseconds/1000;
		}
	}
}
