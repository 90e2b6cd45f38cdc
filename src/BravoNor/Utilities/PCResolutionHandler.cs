/*
 * Provides two resolution handlers: a null one that reports fullscreen and ignores changes, and a
 * PC one. The PC handler restores the windowed size and fullscreen choice from PlayerPrefs in
 * Startup and switches modes via Screen.SetResolution. It also runs an endless end-of-frame
 * coroutine that follows Screen.fullScreen and enforces a 9:16 minimum windowed ratio, and saves
 * settings when AppQuitSignal fires. Startup needs the injected RoutineRunner and AppQuitSignal.
 */
using System.Collections;
using BravoNor.PC;
using BravoNor.Application;
using BravoNor.Engine.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
	public class NullResolutionHandler : IResolutionHandler
	{
		public NullResolutionHandler()
		{
			FullscreenStateChangedSignal = new Signal<bool>();
		}

		public Signal<bool> FullscreenStateChangedSignal { get; private set; }
		public Resolution CurrentResolution { get; private set; }
		public bool IsFullscreen { get { return true; } }

		public void Startup() 
		{
			CurrentResolution = Screen.currentResolution;
		}

		public bool SetFullscreen( bool fullscreen )
		{
			return false;
		}

		public void SetWindowed( Resolution newResolution )
		{
		}
	}

	public class PCResolutionHandler : IResolutionHandler
	{
		public const int K_MIN_WIDTH = 1024;
		public const int K_MIN_HEIGHT = 768;
		/// <summary>
		/// This is the lowest allowed width-to-height ratio in windowed mode, 0.5625; a narrower
		/// window is widened to match.
		/// </summary>
		private const float K_MIN_RATIO = 9f/16f;
		private const string K_WIDTH_PLAYERPREF = "Screenmanager Resolution Width";
		private const string K_HEIGHT_PLAYERPREF = "Screenmanager Resolution Height";
		private const string K_FULLSCREEN_PLAYERPREF = "Screenmanager Is Fullscreen mode";
		private const string K_FULLSCREEN_GAME = "Game_Fullscreen";

		/// <summary>
		/// This is the size to return to when leaving fullscreen; entering fullscreen overwrites it
		/// with the screen size at that moment.
		/// </summary>
		private Resolution WindowedResolution;
		/// <summary>
		/// Makes the coroutine wait one extra end of frame before reading Screen after a change
		/// made here.
		/// </summary>
		private bool SkipFrame;

		public PCResolutionHandler()
		{
			FullscreenStateChangedSignal = new Signal<bool>();
		}

		[Inject]
		public IRoutineRunner RoutineRunner {
			get;
			set;
		}

		[Inject]
		public AppQuitSignal AppQuitSignal {
			get;
			set;
		}

		[Inject]
		public ResolutionChangedSignal ResolutionChangedSignal {
			get;
			set;
		}

		public Signal<bool> FullscreenStateChangedSignal { get; private set; }

		public bool IsFullscreen { get; private set; }

		public Resolution CurrentResolution { get; private set; }

		public void Startup() 
		{
			WindowedResolution.width = PlayerPrefs.GetInt(K_WIDTH_PLAYERPREF, K_MIN_WIDTH);
			WindowedResolution.height = PlayerPrefs.GetInt(K_HEIGHT_PLAYERPREF, K_MIN_HEIGHT);
			bool fullscreen = PlayerPrefs.GetInt(K_FULLSCREEN_GAME, 0) == 1;

			if ( fullscreen )
			{
				// IsFullscreen is still false here, so this switches modes and replaces the
				// windowed size just loaded with the current screen size.
				SetFullscreen(true);
				CurrentResolution = Screen.resolutions[Screen.resolutions.Length - 1];
			}
			else
			{
				Screen.SetResolution(WindowedResolution.width, WindowedResolution.height, false);
				CurrentResolution = WindowedResolution;
			}

			this.IsFullscreen = fullscreen;
			this.SkipFrame = true;
			RoutineRunner.StartCoroutine( Update() );
			AppQuitSignal.AddListener( OnApplicationQuit );
		}
		
		public bool SetFullscreen( bool fullscreen )
		{
			Resolution windowedResolution = new Resolution();
			windowedResolution.width = Screen.width;
			windowedResolution.height = Screen.height;

			bool stateChanged = false;

			if ( fullscreen && !IsFullscreen )
			{
				// Uses the last entry of Screen.resolutions, so that list must not be empty.
				var fullscreenResolution = Screen.resolutions[Screen.resolutions.Length - 1];
				WindowedResolution = windowedResolution;
				Screen.SetResolution( fullscreenResolution.width, fullscreenResolution.height, true );
				this.CurrentResolution = fullscreenResolution;
				stateChanged = true;
			} 
			else if ( !fullscreen && IsFullscreen )
			{
				Screen.SetResolution( WindowedResolution.width, WindowedResolution.height, false );
				this.CurrentResolution = WindowedResolution;
				stateChanged = true;
			}

			IsFullscreen = fullscreen;	
			
			if( stateChanged ) 
			{
				this.SkipFrame = true;
				this.FullscreenStateChangedSignal.Dispatch( fullscreen );
			}
			
			return stateChanged;
		}

		public void SetWindowed( Resolution newResolution )
		{
			WindowedResolution = newResolution;

			//preventing bugs i.e. losing wide-screen mode, rendering to the small resolution 
			if ( IsFullscreen ) 
			{
				SetFullscreen( false );
			}
			else
			{
				Screen.SetResolution( WindowedResolution.width, WindowedResolution.height, false );
				this.CurrentResolution = WindowedResolution;	
			}
			this.SkipFrame = true;
		}

		IEnumerator Update()
		{
			while ( true )
			{
				yield return new WaitForEndOfFrame();

				if ( this.SkipFrame )
				{
					// need to wait another frame because of dev gui clamping logic
					yield return new WaitForEndOfFrame();
					this.SkipFrame = false;
				}

				// Skipped while the left mouse button is held, so a resize drag is handled once
				// the button is released.
				if ( !Input.GetMouseButton(0) ) //not dragging the window
				{	
					bool fullscreen = Screen.fullScreen;

					// A false return with a windowed screen means no mode switch happened, so the
					// current window size is checked and stored. This runs on every such frame and
					// dispatches ResolutionChangedSignal each time.
					if ( !SetFullscreen(fullscreen) && !fullscreen ) //window change, set min resolution
					{
						Resolution newResolution = new Resolution { width = Screen.width, height = Screen.height };
						// For a 400 x 900 window, 400/900 ≈ 0.444 is below 0.5625, so width
						// becomes ceil(900 × 0.5625) = 507.
						if ( (float)newResolution.width / (float)newResolution.height < K_MIN_RATIO )
						{
							newResolution.width = Mathf.CeilToInt( newResolution.height * K_MIN_RATIO );
							Screen.SetResolution( newResolution.width, newResolution.height, false );
						}
						WindowedResolution = newResolution;
						this.CurrentResolution = WindowedResolution;

						ResolutionChangedSignal.Dispatch();
					}

					IsFullscreen = fullscreen;
				}
			}
		}

		void OnApplicationQuit()
		{
			PlayerPrefs.SetInt(K_WIDTH_PLAYERPREF, WindowedResolution.width);
			PlayerPrefs.SetInt(K_HEIGHT_PLAYERPREF, WindowedResolution.height);
			// The Screenmanager fullscreen key is written as 0, while the actual state goes to
			// Game_Fullscreen, which Startup reads.
			PlayerPrefs.SetInt(K_FULLSCREEN_PLAYERPREF, 0);
			PlayerPrefs.SetInt( K_FULLSCREEN_GAME, Screen.fullScreen ? 1 : 0 );
			PlayerPrefs.Save();
		}
	}
}
