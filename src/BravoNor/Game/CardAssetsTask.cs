/*
 * Loads and assembles one card view from separate asset pieces. Configure must run before Start:
 * it stores the card id, looks up its CardData, and records the configuration and the parent
 * object the pieces are created under. Start always queues the shell task and adds one task for
 * each piece the configuration enables. It then starts all of them and returns a request that can
 * cancel them. When the last task reports complete, each piece that can attach itself is added to
 * the shell, precaching runs if asked for, and CompleteSignal fires with the finished view.
 */
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class CardAssetsTask
    {
		public readonly Signal<CardView> CompleteSignal = new Signal<CardView>();

		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }

		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }

		[Inject]
		public GameObjectInstantiator GameObjectInstantiator { private get; set; }

		[Inject]
		public ResourceCache ResourceCache { private get; set; }

		private CardShellAssetTask CardShellAssetTask;

		private int CardGuid;
		private CardViewConfiguration CardViewConfiguration;

		private readonly List<LoadAssetTask> Tasks = new List<LoadAssetTask>();
		private LoadAssetTaskTrackingResourceLoadRequest ResourceLoadRequest;
		private CardData CardData;
		private GameObject ParentGameObject;

		public void Configure(CardViewConfiguration config, int cardGuid, GameObject parentGameObjectDuringCreation)
		{
			SetCardGuid(cardGuid);
			SetConfiguration(config);
			ParentGameObject = parentGameObjectDuringCreation;
		}

		private void SetCardGuid(int cardGuid)
        {
			CardGuid = cardGuid;
			CardData = CardDataProvider.GetCardData(CardGuid);
		}

		private void SetConfiguration(CardViewConfiguration config)
		{
			CardViewConfiguration = config;
		}

		public ResourceLoadRequest Start()
		{
			ResourceLoadRequest = new LoadAssetTaskTrackingResourceLoadRequest();

			CardShellAssetTask = AddNewCardShellAssetTask();
			if (CardViewConfiguration.CardBack)
			{
				AddNewCardBackAssetTask();
			}
			if (CardViewConfiguration.Avatar)
			{
				AddNewCardAvatarAssetTask();
			}
			if (CardViewConfiguration.Frame)
			{
				AddNewCardFrameAssetTask();
			}
			if (CardViewConfiguration.TargetIcon)
			{
				AddNewTargetIconAssetTask();
			}
			if (CardViewConfiguration.Gravestone && ShouldAddGravestone())
			{
				AddNewGravestoneAssetTask();
			}
			if (CardViewConfiguration.InHandSprite)
            {
				AddNewInHandSpriteAssetTask();
            }

			StartAllTasks();

			return ResourceLoadRequest;
		}

		private bool ShouldAddGravestone()
		{
			return CardData.Faction == Engine.FactionType.Zombies;
		}

		private CardShellAssetTask AddNewCardShellAssetTask()
		{
			var task = new CardShellAssetTask();
			AddTask(task);
			return task;
		}

		private void AddNewCardAvatarAssetTask()
		{
			string path = "Prefabs/Cards/" + CardData.PrefabName;

			// The template is passed as the task's backup path, chosen by whether the card is a
			// fighter.
			string backupPath = CardData.IsFighter ? "Prefabs/Cards/Template_Fighter" : "Prefabs/Cards/Template_OneTimeEffect";
			AddTask(new CardAvatarAssetTask(path, backupPath));
		}

		private void AddNewCardBackAssetTask()
		{
			AddTask(new CardBackAssetTask(CardData));
		}

		private void AddNewCardFrameAssetTask()
		{
			string path = "Prefabs/CardFrames/" + CardData.BaseId;
			AddTask(new CardFrameAssetTask(path, null));
		}

		private void AddNewTargetIconAssetTask()
		{
			AddTask(new TargetIconAssetTask());
		}

		private void AddNewGravestoneAssetTask()
		{
			AddTask(new GravestoneAssetTask());
		}

		private void AddNewInHandSpriteAssetTask()
        {
			CardData cardData = CardDataProvider.GetCardData(CardGuid);

			string cardInHandPath = CardViewConstants.GetCardInHandSpritePath(cardData.PrefabName);
			// The MISSING_ASSET sprite path is passed as this task's fallback alongside the card's
			// own sprite path.
			string missingAssetPath = CardViewConstants.GetCardInHandSpritePath("MISSING_ASSET");
			AddTask(new CardInHandFromHolderAssetTask(cardInHandPath, missingAssetPath));

		}
		public void Cancel()
		{
			if (null != ResourceLoadRequest)
			{
				ResourceLoadRequest.Cancel();
			}
		}

		private void AddTask(LoadAssetTask task)
        {
			// Each task receives the shared parent and loading services before it is tracked; only
			// tasks added through this method are started and checked for completion.
			task.ParentGameObject = ParentGameObject;
			task.GameObjectInstantiator = GameObjectInstantiator;
			task.ResourceCache = ResourceCache;
			task.ResourceLoader = ResourceLoader;
			Tasks.Add(task);
			ResourceLoadRequest.AddLoadAssetTask(task);
		}

		private void StartAllTasks()
        {
			foreach (LoadAssetTask task in Tasks)
            {
				// The listener is attached before Start, so a task that completes during its own
				// Start call is still seen.
				task.CompleteSignal.AddListener(HandleTaskComplete);
				task.Start();
            }
        }

		private void HandleTaskComplete(LoadAssetTask task)
        {
			// Each task unsubscribes as it finishes; only the call that finds every task loaded
			// goes on to assemble and notify.
			task.CompleteSignal.RemoveListener(HandleTaskComplete);

			if (AllTasksAreComplete())
            {
				// With the request cleared, a later Cancel does nothing once loading has finished.
				ResourceLoadRequest = null;
				AssembleView();

				// With InGameEffects, completion waits for the shell view's precache callback;
				// otherwise it happens at once.
				if (CardViewConfiguration.InGameEffects)
				{
					CardView cardView = CardShellAssetTask.GetView();
					cardView.Precache(ResourceCache, NotifyCardAndCallerOfCompletion);
				}
				else
                {
					NotifyCardAndCallerOfCompletion();
				}
            }
        }

		private bool AllTasksAreComplete()
        {
			foreach (LoadAssetTask task in Tasks)
            {
				if (!task.IsLoadComplete())
                {
					return false;
                }
            }
			return true;
        }

		private void AssembleView()
        {
			var cardShell = CardShellAssetTask.GetView();
			foreach (LoadAssetTask task in Tasks)
			{
				// Only tasks that implement CardShellPieceProvider attach their asset to the
				// shell; the rest are skipped.
				var taskAsCardShellProvider = task as CardShellPieceProvider;
				if (null != taskAsCardShellProvider)
				{
					taskAsCardShellProvider.AddAssetToCardShell(cardShell);
				}
			}
        }

		private void NotifyCardAndCallerOfCompletion()
		{
			CardView cardShell = CardShellAssetTask.GetView();
			// The view is activated only after all pieces are attached and any precaching is done,
			// before OnCardLoaded and the signal run.
			cardShell.GetGameObject().SetActive(true);
			cardShell.OnCardLoaded(CardData);
			CompleteSignal.Dispatch(cardShell);
		}

		/// <summary>
		/// Keeps its own list of tasks so that Cancel can cancel each one; Canceled only records
		/// that Cancel was called.
		/// </summary>
		private class LoadAssetTaskTrackingResourceLoadRequest : ResourceLoadRequest
        {
			private readonly List<LoadAssetTask> TrackedTasks = new List<LoadAssetTask>();
			private bool Canceled;

			public LoadAssetTaskTrackingResourceLoadRequest()
            {
				
            }

			public void AddLoadAssetTask(LoadAssetTask task)
            {
				TrackedTasks.Add(task);
            }

			public void Cancel()
			{
				foreach (LoadAssetTask task in TrackedTasks)
				{
					task.Cancel();
				}
				Canceled = true;
			}

			public bool IsCanceled()
			{
				return Canceled;
			}
		}
	}
}
