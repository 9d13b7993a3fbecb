/*
 * Boots the game from a Unity MonoBehaviour. Start registers an AppMetrica object, calls
 * GameInit.Instantiate with this scene, sets portrait orientation, initialises OneSignal and
 * Facebook, then starts the Init coroutine. Init loads local packs and shows the preloader, then
 * installs a GameInit.OnStateChanged handler that sends loader stat events and sets the preloader
 * message for the stage being entered. When gameInit.Run finishes, its callback shows an update
 * window, an error window, or calls OnGuiReady, which either takes a tutorial path or builds the
 * village screen. Update drives the per-frame tickers.
 */
using system;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using api;
using ui.assets;
using ui.x;
using ui.x.prop;
using ui.managers;
using ui.rpc;
using ui.scene.splashLoader;
using utils.lang;
using library.item;
using library.support;
using library.zoneObject;
using system.init;
using system.localization;
using system.storage;
using system.stat;
using system.ads;
using ui.layout;
using state;
using state.items;
using utils.SimpleJSON;


namespace ui.scene
{
	public sealed class GameScene : MonoBehaviour
	{
		/// <summary>
		/// The preloader is created only after LoadLocalPacks finishes, and it gets the same
		/// progress and message props that the state handler in Init later updates.
		/// </summary>
		IEnumerator Splash(Prop<double> progress, Prop<L> message)
		{
			// Init local assets
			yield return AssetManager.LoadLocalPacks();
			
			// Set Ui
			MMain.Preloader(progress, message);
		}
		
		IEnumerator Init()
		{
			var gameInit = GameInit.Instance;
			var progress= gameInit.Progress;

			// Every Loader stat duration below is measured from this point, in seconds of real
			// time since startup.
			var startTimer = Time.realtimeSinceStartup;
			StatEvents.Loader.State("LoaderSplash");
			yield return Splash(progress.Progress, progress.Message);
			
			StatEvents.Loader.State("LoaderStart", new Dictionary<string, object> { {"duration", Time.realtimeSinceStartup - startTimer} });

			// Makes the "state_" event go out once per stage type: if a type is reported twice,
			// the second call only sends "complete_" for its from stage and updates the message.
			Dictionary<string, bool> alreadyStarted = new Dictionary<string, bool>();
			gameInit.OnStateChanged = (type, from) => {
				
				// from is Null when the first stage is entered (ProcessIndexer enters GetIndexer
				// with Null), so there is no finished stage to report.
				if (from != ProgressPartType.Null)
				{
					StatEvents.Loader.State("LoaderState", new Dictionary<string, object> { {"complete_" + from, Time.realtimeSinceStartup - startTimer} });
				}
				
				string baseKey = "state_" + type;
				
				if (!alreadyStarted.GetOrDefault(baseKey, false))
				{
					StatEvents.Loader.State("LoaderState", new Dictionary<string, object> { {baseKey, Time.realtimeSinceStartup - startTimer} });
					alreadyStarted[baseKey] = true;
				}

				switch (type)
				{
					case ProgressPartType.GetIndexer: {
						progress.Message.Set(L.Loader.Indexer);
						
						break; }
					// Stages without a message of their own leave the previous message on screen.
					case ProgressPartType.DownloadIndexer:
						
						break;
					
					case ProgressPartType.DownloadAssets: {
					
						// Bytes converted to megabytes with two decimals; for example, 5,242,880
						// gives 5.0 and 1,572,864 gives 1.5.
						var total= Math.Round(Indexer.DownloadTotal / 1024f / 1024f, 2);
						var current= Math.Round(Indexer.DownloadCurrent / 1024f / 1024f, 2);
						progress.Message.Set(L.Loader.DownloadAssets(current, total));
						
						break; }
					
					case ProgressPartType.InitLib:
						progress.Message.Set(L.Loader.InitLib);
				
						break;
					
					case ProgressPartType.SetLanguage:
						progress.Message.Set(L.Loader.SetLanguage);
				
						break;
					
					case ProgressPartType.LoadAssets:
						progress.Message.Set(L.Loader.LoadAssets);
				
						break;
					case ProgressPartType.UserInit:
						 
						break;
					case ProgressPartType.FullIndexer:

						break;
				}
			};
			
			
			
			// This second timer starts after the handler is installed, so the LoaderComplete
			// window event's duration excludes the splash time, unlike the LoaderComplete state
			// event, which uses startTimer.
			var duration = Time.realtimeSinceStartup;
			yield return gameInit.Run(() => {
				StatEvents.Loader.State("LoaderComplete", new Dictionary<string, object> { {"duration", Time.realtimeSinceStartup - startTimer} });

                // UpdateRequired is checked before HasErrors, so the update window wins even when
                // errors are also present.
                if (gameInit.ErrorState == GameInit.ErrorStateType.UpdateRequired)
                {
                    MWindow.UpdateWindow();
                }
                else
                if (gameInit.HasErrors)
                {
                    var messages = gameInit.ErrorMessages;
                    // Start itself is handed to the error window; running it again repeats the
                    // whole boot, including a new AppMetrica object and GameInit.Instantiate.
                    MWindow.InitError(Start, messages.First, messages.Second);

                    StatEvents.Loader.State("LoaderError", new Dictionary<string, object> { {"state", gameInit.ErrorState} });
                }
                else
                {
				    duration = Time.realtimeSinceStartup - duration;
				    StatEvents.Show.Window("LoaderComplete", new Dictionary<string, object> {
					    {"hasErrors", gameInit.HasErrors},
					    {"duration", duration}
				    });

				    // hasErrors above is false in this branch.
				    OnGuiReady();
			    }
			});
		}
		
		void OnGuiReady()
		{
		    int playerLevel = GameState.OfTypeId(6).NumValue.Get();
		    // The tutorial is tried only at player level 1; if TryTutorial returns true, the
		    // village UI is never built.
		    if (playerLevel == 1 && TryTutorial())
		    {
		        return;
		    }

		    MHeader.Default();
			MFooter.Navigation(NavigationKind.InVillage);
			MMain.Village();
			
			// ReadyLoad is called only after the header, footer and village are set up.
			MWindow.ReadyLoad();
		}

		/// <summary>
		/// When the tutorial stage value is 1, a positive value for type 29 returns false and the
		/// village loads; otherwise the stage map is shown with map navigation and the
		/// CompleteMission(7) scenario starts. Any other stage value clears the saved team and
		/// starts mission 5 through RpcLock. Both non-village paths return true.
		/// </summary>
		private bool TryTutorial()
		{
		    var tutorStage = GameState.OfTypeId<SMission>(7).NumValue.Get();
            if (tutorStage == 1)
            {
                if (GameState.OfTypeId(29).NumValue.Get() > 0)
                {
                    return false;
                }
                MMain.StageMap();
                MHeader.Default();
                MFooter.Navigation(NavigationKind.InMap);
                tutor.runner.Scenarios.CompleteMission(7);

                return true;
            }
		    
		    LocalStorage.Team.Set(new List<int>());
		    RpcLock.StartMission(5);
		    
		    return true;
		}
		
		/// <summary>
		/// GameInit.Instantiate(this) runs before the Init coroutine starts, and Init reads
		/// GameInit.Instance on its first step.
		/// </summary>
		void Start()
		{
			var appMetrica = new GameObject("AppMetrica");
			appMetrica.AddComponent<AppMetrica>();
			// DontDestroyOnLoad keeps the AppMetrica object alive across scene loads.
			DontDestroyOnLoad(appMetrica);
			AppMetrica.Instance.SetStatisticsSending(true);
			AppMetrica.Instance.RequestAppMetricaDeviceID((id, err) => {
				Debug.Log("AppMetrica: Id: " + id);
				Debug.Log("AppMetrica: Error: " + err);
			});

			GameInit.Instantiate(this);

			GameState.LibInit = false;

			Screen.orientation = ScreenOrientation.Portrait;
			system.OneSignalWrapper.Init();
			Facebook.Unity.FB.Init();
			
			StartCoroutine(Init());
		}
		
		public void Update()
		{
			// Runs once per frame: Ticker first, then props, then the UI root.
			Ticker.SceneTick();
			BaseProp.Tick();
			UiRoot.Update();
		}
	}
}
