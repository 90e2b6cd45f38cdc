/*
 * Tracks the Game Center login status and turns each change of status into a signal.
 * LoginToGameCenter either replays the known state during a soft restart, or reports LoggingIn and
 * then calls the login bridge. OnLoginStatusChanged keeps the current and previous statuses. It
 * dispatches only when the status differs from the last one, so a repeated report is dropped.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace IxlaRia
{
	public class IxlaRiaGameCenterAuthenticationManager : IGameCenterAuthenticationManager
	{
		/// <summary>
		/// Both fields start at the enum's default value, so a first report equal to that value
		/// dispatches no signal.
		/// </summary>
		GameCenterLoginStatus CurrentLoginStatus;
		GameCenterLoginStatus PreviousLoginStatus;

		string GameCenterAuthenticationGameObjectName = "GameCenterAuthenticationManager";

		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { get; set; }

		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

		[Inject]
		public OnGameCenterLoggingInSignal OnGameCenterLoggingInSignal { get; set; }

		[Inject]
		public OnGameCenterLoginCancelledSignal OnGameCenterLoginCancelledSignal { get; set; }

		[Inject]
		public OnGameCenterLoginSuccededSignal OnGameCenterLoginSuccededSignal { get; set; }

		[Inject]
		public OnGameCenterLoggedOutSignal OnGameCenterLoggedOutSignal { get; set; }

		[PostConstruct]
		public void Init()
		{
			
		}

		public string AuthenticatorManagerName
		{
			get
			{
				return GameCenterAuthenticationGameObjectName;
			}
		}

		public void SendGameCenterObjectNameToPlugin()
		{
			IxlaRiaBridge_SetGameCenterObjectName(AuthenticatorManagerName);
		}

		public void LoginToGameCenter()
		{
			if(IxlaRiaConfig.IsAppSoftRestarting)
			{
				FakeLoginRequestToCurrentState();
			}
			else
			{
				MakeRealLogInRequest();
			}
		}

		void FakeLoginRequestToCurrentState()
		{
			// During a soft restart, the wrapper's current authentication decides the replayed
			// result: authenticated gives LoggedIn, anything else gives LoginCancelled.
			GameCenterLoginStatus statusToIssue = IxlaRiaWrapper.IsAuthenticatedByGameCenter() ? GameCenterLoginStatus.LoggedIn : GameCenterLoginStatus.LoginCancelled;

			// LoggingIn is issued first, so listeners see the same LoggingIn-then-result order as
			// in a real login.
			OnLoginStatusChanged((int)GameCenterLoginStatus.LoggingIn);
			OnLoginStatusChanged((int)statusToIssue);
		}

		void MakeRealLogInRequest()
		{
			// The status is set before the bridge call, so IsLoginInProgress already returns true
			// while the login request runs.
			OnLoginStatusChanged((int)GameCenterLoginStatus.LoggingIn);
			IxlaRiaBridge_LoginToGameCenter();
		}


		public bool IsLoginInProgress()
		{
			return CurrentLoginStatus == GameCenterLoginStatus.LoggingIn;
		}

		public void OnLoginStatusChanged(int LoginStatusValue)
		{
			// The int is cast without a range check. A value with no matching member is stored but
			// matches no case, so nothing is dispatched.
			CurrentLoginStatus = (GameCenterLoginStatus) LoginStatusValue;
			// For example, LoggingIn reported twice in a row dispatches
			// OnGameCenterLoggingInSignal only once.
			if (PreviousLoginStatus != CurrentLoginStatus)
			{
				switch (CurrentLoginStatus)
				{
				case GameCenterLoginStatus.LoggedOut:
					OnGameCenterLoggedOutSignal.Dispatch();
					break;
				case GameCenterLoginStatus.LoggingIn:
					OnGameCenterLoggingInSignal.Dispatch();
					break;
				case GameCenterLoginStatus.LoginCancelled:
					OnGameCenterLoginCancelledSignal.Dispatch();
					break;

				case GameCenterLoginStatus.LoggedIn:
					OnGameCenterLoginSuccededSignal.Dispatch();
					break;
				}
			}
			// This update runs on every call, including calls where nothing was dispatched.
			PreviousLoginStatus = CurrentLoginStatus;
		}

		public string GetGameCenterPlayerAlias()
		{
			// The alias is requested only while logged in. Every other status returns an empty
			// string.
			if(CurrentLoginStatus == GameCenterLoginStatus.LoggedIn)
			{
				return IxlaRiaBridge_GetUserGameCenterAlias();
			}
			else
			{
				return string.Empty;
			}
		}

		static void IxlaRiaBridge_LoginToGameCenter()
		{
		}

		static void IxlaRiaBridge_SetGameCenterObjectName(string objectName)
		{
		}

		static string IxlaRiaBridge_GetUserGameCenterAlias()
		{
			return string.Empty;
		}
	}
}
