/*
 * Watches for unhandled exceptions and for Unity log messages of type Assert or Exception, turning
 * each into a message string and a stack trace. Handling the first such report detaches both
 * handlers, so later errors go unhandled until StartListening runs again. SlackPost and
 * SlackPostAttachment are serializable holders for a text with titled, colored attachments.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Multiplayer;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using UnityEngine;

namespace BravoNor.Common
{
	[Serializable]
	public class SlackPostAttachment
	{
		public string title;
		public string color;
		public string text;
	}

	[Serializable]
	public class SlackPost
	{
		public string text;
		/// <summary>
		/// Starts as an empty list, so attachments can be added without a null check.
		/// </summary>
		public List<SlackPostAttachment> attachments = new List<SlackPostAttachment>();
	}

	public class SlackCrashPoster
	{
		[Inject]
		public BuildInfoProvider BuildInfoProvider { private get; set; }

		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public WebRequestFactory WebRequestFactory { private get; set; }

		[Inject]
		public WebRequestProcessor WebRequestProcessor { private get; set; }

		[Inject]
		public UniqueDeviceIdentifierProvider UniqueDeviceIdentifierProvider { private get; set; }

		[Inject]
		public ChannelLoggerHistory ChannelLoggerHistory { private get; set; }

		[Inject]
		public TimeProvider TimeProvider { private get; set; }

		[Inject]
		public TrackingConstants TrackingConstants { private get; set; }

		[Inject]
		public SystemInfoProvider SystemInfoProvider { private get; set; }

		[Inject]
		public AssetBundleInfoProvider AssetBundleInfoProvider { private get; set; }

		[Inject]
		public ManifestVersion ManifestVersion { private get; set; }

		/// <summary>
		/// Each call adds both handlers again, and one StopListening removes only one copy of each.
		/// </summary>
		public void StartListening()
		{
			AppDomain.CurrentDomain.UnhandledException += OnHandleUnresolvedException;
			UnityEngine.Application.logMessageReceived += OnHandleLogCallback;
		}

		private void StopListening()
		{
			AppDomain.CurrentDomain.UnhandledException -= OnHandleUnresolvedException;
			UnityEngine.Application.logMessageReceived -= OnHandleLogCallback;
		}

		private void OnHandleUnresolvedException(object sender, UnhandledExceptionEventArgs args)
		{
			// Objects that are not an Exception are ignored. The message is Source, then a
			// newline, then Message.
			if (args != null && args.ExceptionObject is Exception)
			{
				Exception exception = (Exception)args.ExceptionObject;
				HandleException(exception.Source + "\n" + exception.Message, exception.StackTrace);
			}
		}

		private void OnHandleLogCallback(string logString, string stackTrace, LogType type)
		{
			// Error, Warning and Log entries pass through untouched; an Exception log for "x"
			// becomes "LogType:Exception - x".
			if (type == LogType.Assert || type == LogType.Exception)
			{
				HandleException(string.Format("LogType:{0} - {1}", type, logString), stackTrace);
			}
		}

		private void HandleException(string logString, string stackTrace)
		{
			// Detaches both handlers, so only the first reported error reaches this method.
			StopListening();
		}

		private void HandlePostFailure(string originalPost, ServerErrorResponseDto error) { }
	}
}
