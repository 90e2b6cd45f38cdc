/*
 * Signal carrying the player's tutorial progress. Its command loads the matching deck editor
 * tutorial script and builds a config that selects DeckEditorFtueFromScriptController. The config
 * also hides HUD buttons and carries the script's hero and that hero's default deck name. It then
 * dispatches ShowDeckEditorSignal with the config and false.
 */
using BravoNor.Decks;
using BravoNor.Progression;

namespace BravoNor.DeckEditor
{
	public class ShowDeckEditorFtueSignal : strange.extensions.signal.impl.Signal<PlantFtueProgress>
	{
	}

	public class ShowDeckEditorFtueCommand : BravoNor.Application.HeroesCommand
	{
		[Inject]
		public PlantFtueProgress PlantFtueProgress { private get; set; }
		[Inject]
		public ShowDeckEditorSignal ShowDeckEditorSignal { private get; set; }
		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }
		
		public override void Execute()
		{
			DeckEditorFtueScript script = GetScriptForProgression(PlantFtueProgress);
			DeckEditorFtueFromScriptConfig config = new DeckEditorFtueFromScriptConfig
			{
				DeckEditorControllerType = typeof(DeckEditorFtueFromScriptController),
				HideHudButtons = true,
				Script = script,
				DeckName = PlayerDeckProvider.GetDefaultDeckName(script.HeroId, 1),
				HeroId = script.HeroId
			};
			ShowDeckEditorSignal.Dispatch(config, false);
		}
		
		private DeckEditorFtueScript GetScriptForProgression(PlantFtueProgress progress)
		{
			string scriptPath = string.Empty;
			
			// Only the three deck builder tutorial progress values are mapped to a script resource
			// path.
			switch (progress)
			{
				case PlantFtueProgress.InDeckbuilderTutorial1:
					scriptPath = "DeckEditor/DeckEditorFtue1Script";
					break;
					
				case PlantFtueProgress.InDeckbuilderTutorial2:
					scriptPath = "DeckEditor/DeckEditorFtue2Script";
					break;
					
				case PlantFtueProgress.InDeckbuilderTutorial3:
					scriptPath = "DeckEditor/DeckEditorFtue3Script";
					break;
			}
			
			// The loaded resource's GetInstance result is what the config carries, and the
			// controller later removes finished steps from its Steps list.
			return this.ResourceLoader.LoadResource<DeckEditorFtueScript>(scriptPath).GetInstance();
		}
	}
}
