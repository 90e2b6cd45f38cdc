using LoggingChannels = BravoNor.Engine.LogChannels;
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.PackOpening
{
	/// <summary>
	/// Runs the falling stack animation: every pack but the last falls onto a stack with a counter,
	/// then the last shows as a big pack that opens on tap.
	/// </summary>
	public class PackOpeningFatStacksPresentationController
	{
		public const string PACK_ART_TEXTURE_PATH_FORMAT = "Store/PackArt2D/{0}";
		public const string PACK_ART_SPRITE_FALLBACK = "stickerpack_starter";

		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }
		
		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public GenericSoundSignal GenericSoundSignal { private get; set; }

		[Inject]
		public SoundManagerInterface SoundManagerInterface { private get; set; }

		private PackOpeningFatStacksScene FatStacksScene;
		private PackOpeningFatStacksPresentationConfig PresentationConfig;
		private PackOpeningScreenConfig Presentation;

		private PackView BigPack;

		private TimedActionSequencer ActionSequencer;

		private Dictionary<string, Sprite> StickerPackSprites = new Dictionary<string, Sprite>();
		private List<GameObject> SpawnedPackObjects = new List<GameObject>();
		
		private FatStacksParameterizedPresentationConfig ParameterizedPresentationConfig;

		private int CurrentPackCounter = 0;

	    private Action OnComplete;

		/// <summary>
		/// Presentation.Packs must hold at least one pack; with none, the last-pack lookup throws.
		/// </summary>
		public void PreparePresentation(PackOpeningFatStacksScene fatStacksScene, PackOpeningFatStacksPresentationConfig presentationConfig, PackOpeningScreenConfig presentation)
		{
			this.FatStacksScene = fatStacksScene;
			this.PresentationConfig = presentationConfig;
			this.Presentation = presentation;

			ActionSequencer = TimedActionSequencer.CreateNew(FatStacksScene.gameObject);

			CurrentPackCounter = 0;

			// for each unique pack art string, preload its sprite to be instantiated later.
			foreach (PackOpeningScreenConfig.PackAndRewards pack in presentation.Packs)
			{
				// Writing null per key dedupes art names, so each sprite loads only once.
				StickerPackSprites[pack.PackArtAsset] = null;
			}

			// loop through it as a list so we can modify it freely
			List<string> textureAssetList = new List<string>(StickerPackSprites.Keys);
			foreach (string textureAsset in textureAssetList)
			{
				StickerPackSprites[textureAsset] = GetPackSprite(textureAsset);
			}

			// preload the big pack, but hide it
			BigPack = GameObject.Instantiate(fatStacksScene.BigPackPrefab);
			BigPack.transform.SetParent(fatStacksScene.BigPackAttachPoint, false);
			UIUtilities.SetLayerRecursively(BigPack.gameObject, fatStacksScene.BigPackAttachPoint.gameObject.layer);
			// The big pack uses the last pack's art because that pack is never spawned in the
			// stack.
			var lastItem = Presentation.Packs.Count - 1;
			var lastPack = Presentation.Packs[lastItem];
			BigPack.SetPackSprite(StickerPackSprites[lastPack.PackArtAsset]);
			BigPack.gameObject.SetActive(false);

			// preprocess the parameterized config by interpolating it according to the incoming number of packs
			ParameterizedPresentationConfig = GenerateInterpolatedPresentationConfig(presentation.Packs.Count);
		}

		/// <summary>
		/// Falls back to the starter art when the asset is missing; may still return null if that
		/// is missing too.
		/// </summary>
		private Sprite GetPackSprite(string packArtAsset)
		{
			string path = string.Format(PACK_ART_TEXTURE_PATH_FORMAT, packArtAsset);
			Sprite sprite = ResourceLoader.LoadResource<Sprite>(path);
			if (sprite == null)
			{
				ChannelLogger.LogWarning(LoggingChannels.MTX, string.Format("No pack art found at asset path: {0}", path));
				path = string.Format(PACK_ART_TEXTURE_PATH_FORMAT, PACK_ART_SPRITE_FALLBACK);
				sprite = ResourceLoader.LoadResource<Sprite>(path);
				if (sprite == null)
				{
					ChannelLogger.LogError(LoggingChannels.MTX, string.Format("No pack art BACKUP found at path: {0}", path));
				}	
			}
			return sprite;
		}

		/// <summary>
		/// Maps the pack count onto the small to big range. With SmallPackCount 5, BigPackCount 25
		/// and 15 packs, concentration is 0.5. Lerp clamps, so counts outside the range use the end
		/// configs. Equal counts divide by zero.
		/// </summary>
		private FatStacksParameterizedPresentationConfig GenerateInterpolatedPresentationConfig(int packCount)
		{
			float concentration = ((float)packCount - PresentationConfig.SmallPackCount) / (PresentationConfig.BigPackCount - PresentationConfig.SmallPackCount);
			return FatStacksParameterizedPresentationConfig.Interp(PresentationConfig.ParamsForSmallPackCount, PresentationConfig.ParamsForBigPackCount, concentration);
		}

		public void StartPresentation(Action onComplete)
		{
	        this.OnComplete = onComplete;
			// instantiate all of the packs spinning above the scene
			// skip the last index since we'll show the big pack at the end
			for (int ii = 0; ii < Presentation.Packs.Count - 1; ++ii)
			{
				PackOpeningScreenConfig.PackAndRewards pack = Presentation.Packs[ii];
				SpawnedPackObjects.Add(SpawnPackSprite(StickerPackSprites[pack.PackArtAsset], FatStacksScene.gameObject));
			}

			if (this.SoundManagerInterface != null)
			{
				this.SoundManagerInterface.SetRtpc(FatStacksScene.NumberOfPacksToFallRtpc, SpawnedPackObjects.Count);
			}

			// the default stack gets a static position, while all spawned packs fly in from some position above their stacking spot
			Vector3 startPosition = FatStacksScene.LowestPackPosition.localPosition;
			Vector3 endPosition = FatStacksScene.HighestPackPosition.localPosition;
			Vector3 totalDistance = endPosition - startPosition;

			// With VerticalSpacePercentage 0.8, a fifth of the distance is unused; a tenth of that
			// lifts the stack's base and the rest trims the top.
			Vector3 addedSpace = (1.0f - ParameterizedPresentationConfig.VerticalSpacePercentage) * totalDistance;
			Vector3 startHeight = startPosition + (addedSpace * .1f);
			Vector3 fullHeight = totalDistance - addedSpace;

			FatStacksScene.ShadowRig.transform.localPosition = startHeight;

			// queue up the falling of packs
			float currentFallStartTime = 0.0f;
			for (int ii = 0; ii < SpawnedPackObjects.Count; ++ii)
			{
				GameObject pack = SpawnedPackObjects[ii];
				// figure out where it should be, from bottom to top
				float alpha = (float)ii / SpawnedPackObjects.Count;

				Vector3 finalPosition = startHeight + (alpha * fullHeight);
				// Each pack starts one and a half stack heights above its spot.
				Vector3 highPosition = finalPosition + 1.5f * totalDistance;
				pack.transform.localPosition = highPosition;

				// figure out when it should start falling, based on its position in the stack
				currentFallStartTime = FatStacksScene.EvaluateFallStartTimeStaggerCurve(alpha) * ParameterizedPresentationConfig.FallStartTimeRange;

				// the first falling pack triggers the shadow animation
				if (ii == 0)
				{
					this.ActionSequencer.AddAction(currentFallStartTime, () => { FatStacksScene.ShadowAnimator.SetTrigger(FatStacksScene.ShadowAnimTrigger); });
				}
				
				// add a delay to the second-to-last (highest) pack
				if (ii > 0 && (ii == SpawnedPackObjects.Count - 1))
				{
					currentFallStartTime += ParameterizedPresentationConfig.LastPackAdditionalDelay;
				}

				// after the precalcualted delay, start the falling and rotation
				this.ActionSequencer.AddAction(currentFallStartTime, () => { StartPackFalling(pack, finalPosition); });

				// roughly alert the counter when a pack is about to land on the scene
				float currentCounterEmissionTime = currentFallStartTime + (ParameterizedPresentationConfig.FallTime * .382f);
				this.ActionSequencer.AddAction(currentCounterEmissionTime, IncrementPackCounter);
			}
			
			// With no spawned packs the big pack is queued at time BigPackFallDelay.
			ActionSequencer.AddAction(currentFallStartTime + ParameterizedPresentationConfig.BigPackFallDelay, ShowBigPack);

			ActionSequencer.StartSequence();
		}

		private GameObject SpawnPackSprite(Sprite packArt, GameObject parent)
		{
			GameObject spawned = GameObject.Instantiate(FatStacksScene.PackArchetype.gameObject);
			SpriteRenderer spriteRenderer = spawned.GetComponent<SpriteRenderer>();
			spriteRenderer.sprite = packArt;
			spawned.transform.SetParent(parent.transform, false);
			return spawned;
		}

		private void StartPackFalling(GameObject pack, Vector3 finalPosition)
		{
			// move the entire object to its final position according to its i of n index
			var moveTween = TweenFactory.GetInstance().MoveLocal(pack, finalPosition, ParameterizedPresentationConfig.FallTime);
			moveTween.tweenType = LeanTweenType.animationCurve;
			moveTween.animationCurve = FatStacksScene.FallingCurve;

			// also rotate one way or another at a random offset
			var rotateTween = TweenFactory.GetInstance().RotateY(
				pack,
				UnityEngine.Random.Range(-ParameterizedPresentationConfig.RotationVariance, ParameterizedPresentationConfig.RotationVariance),
				ParameterizedPresentationConfig.FallTime * 1.618f);
			rotateTween.tweenType = LeanTweenType.easeOutCubic;

			// let the sound manager know a pack has fallen
			GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(FatStacksScene.PackFallAudioTrigger));
		}

		private void IncrementPackCounter()
		{
			CurrentPackCounter++;
			FatStacksScene.SetCounterAmount(CurrentPackCounter);
		}

		private void ShowBigPack()
		{
			BigPack.gameObject.SetActive(true);
			FatStacksScene.BigPackPositioningAnimator.SetTrigger(FatStacksScene.BigPackEnterTrigger);
			GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(FatStacksScene.BigPackFallAudioTrigger));
			// Counts the big pack so the final counter equals the total pack count.
			IncrementPackCounter();

			ListenForPackTap();
		}

		private void ListenForPackTap()
		{
			// AddOnce means a second tap does nothing.
			FatStacksScene.OnStackTappedSignal.AddOnce(StartExplosionAnim);
		}

		private void StartExplosionAnim()
		{
			FatStacksScene.BigPackPositioningAnimator.SetTrigger(FatStacksScene.BigPackReturnToCenterTrigger);
			// Break-apart clears the stack mid-animation; done hides the big pack and ends the
			// presentation.
			BigPack.BreakApartSignal.AddOnce(HideCardStack);
			BigPack.AnimFinishedSignal.AddOnce(HandleBigPackDone);
			this.BigPack.PlayOpen();
		}

		private void HandleBigPackDone()
		{
	        this.BigPack.gameObject.SetActive(false);
	        OnComplete();
		}

		private void HideCardStack()
		{
			foreach (GameObject pack in SpawnedPackObjects)
			{
				UnityEngine.Object.Destroy(pack);
			}
			FatStacksScene.ShadowRig.SetActive(false);
			SpawnedPackObjects.Clear();
		}
	}
}
